using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a sprite-sheet effect once: it shows the renderer, steps through the frames, then hides it
/// again.
/// </summary>
public class SingleTowerEffect : MonoBehaviour 
{
    public int uvAnimationTileX = 4;
    public int uvAnimationTileY = 4;
    public float framesPerSecond = 40;

    int index = 0;
    private Vector2 size;
    private float time;
    private bool flagEffectRoutine = false;

	// Use this for initialization
	void Start () 
    {
        size = new Vector2(1.0f/uvAnimationTileX, 1.0f/uvAnimationTileY);
        time = 0;
        index = 0;
	}

    public void OneShot(bool hide)
    {
        // A second call while the effect is playing is ignored rather than restarting it; the hide
        // argument is not used.
        if (!flagEffectRoutine)
            StartCoroutine(EffectRoutine());
    }

    IEnumerator EffectRoutine()
    {
        flagEffectRoutine = true;

        renderer.enabled = true;
        index = 0;
        time = 0;

        while (flagEffectRoutine)
        {
            time += Time.deltaTime;
            index = (int)(time * framesPerSecond);
            // Stops after frame 15 whatever the sheet size; at 40 fps this takes about 0.4
            // seconds. The frame that passes the limit is still drawn once.
            if (index >= 15)
                flagEffectRoutine = false;

            // Wraps the index so a long frame delta cannot go past the last tile of the sheet.
            index = index % (uvAnimationTileX * uvAnimationTileY);
 
            // split into horizontal and vertical index
            float uIndex = index % uvAnimationTileX;
            float vIndex = index / uvAnimationTileX;
    
            // build offset
            // v coordinate is the bottom of the image in opengl so we need to invert.
            Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
            renderer.material.SetTextureOffset("_MainTex", offset);
            renderer.material.SetTextureScale("_MainTex", size);
            yield return null; 
        }
        renderer.enabled = false;
        flagEffectRoutine = false;
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
