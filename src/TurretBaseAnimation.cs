using UnityEngine;

/// <summary>
/// Picks the sprite frame of the turret base that matches the turret's yaw, using two sheets that
/// share the 16 sectors between them.
/// </summary>
public class TurretBaseAnimation : MonoBehaviour
{
    public float uvAnimationTileX = 4; //Here you can place the number of columns of your sheet.
    public float uvAnimationTileY = 4; //Here you can place the number of rows of your sheet.
    public int useSector = 16;

    public UnitTower UnitTower;

    int index = 0;
    float cur_angles = 0.0f;
    public GameObject Turret;
    public Texture Texture_1_15;
    public Texture Texture_16_32;

    private Vector2 size;
    private Transform ThisT;
    private Transform ParrentT;
    private Transform TurretT;

    void Start()
    {
        renderer.enabled = false;
        // Tile counts are floats, so the index arithmetic below mixes float and int; with a 4x4
        // sheet each tile is 0.25 by 0.25 in UV.
        size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        ThisT = transform;
        ParrentT = transform.parent.gameObject.transform;

        UnitTower = ParrentT.GetComponent<UnitTower>();
        TurretT = Turret.transform;
    }

    void Update()
    {
        // The base is hidden while the tower's disableRender is above zero, and no frame is picked
        // while it is hidden.
        renderer.enabled = UnitTower.disableRender > 0 ? false : true;
        if (!renderer.enabled)
            return;

        // The frame and the material are only updated when the yaw changes, which avoids setting
        // them every frame.
        if (TurretT.rotation.eulerAngles.y != cur_angles)
        {
            cur_angles = TurretT.rotation.eulerAngles.y;
            // With useSector 16 each sector is 22.5 degrees, so 359 degrees gives 15.
            index = (int)(cur_angles / (360f / useSector));
            // Angles from 180 up to 270 are moved back by one sector to line up with the sheet; at
            // exactly 180 this gives 7 instead of 8.
            if (cur_angles >= 180 && cur_angles < 270)
                index--;
            if (index >= useSector)
                index = 0;
            // Indexes below the tile count of one sheet use the first texture. Higher ones move to
            // the second texture with the index rebased to 0.
            if (index < uvAnimationTileX * uvAnimationTileY)
                renderer.material.mainTexture = Texture_1_15;
            else
            {
                index = (int)(index - (uvAnimationTileX * uvAnimationTileY));
                renderer.material.mainTexture = Texture_16_32;
            }
            // split into horizontal and vertical index
            float uIndex = (int)(index % uvAnimationTileX);
            float vIndex = (int)(index / uvAnimationTileX);

            // build offset
            // v coordinate is the bottom of the image in opengl so we need to invert.
            Vector2 offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);
            renderer.material.SetTextureOffset("_MainTex", offset);
            renderer.material.SetTextureScale("_MainTex", size);
        }
    }
}
