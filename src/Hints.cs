/*
 * Shows two localized hint images as an overlay window that zooms in, waits for a click and zooms
 * out. ShowOrHideHint(true) starts a coroutine that claims the TouchControl window name "hints"
 * and steps a phase value every frame. Each frame it also recomputes both draw rectangles from a
 * zoom factor. OnGUI draws the images only while that window name is active. ShowOrHideHint(false)
 * shares the phase field with the coroutine and can move it from waiting to closing. Awake must
 * find the camera's TouchControl before the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class Hints : MonoBehaviour
{
    private const int hints_array_length = 2;
    private UnityEngine.Texture2D[] arr_txtr_hints = new UnityEngine.Texture2D[hints_array_length];
    private UnityEngine.Rect[] arr_rect_hints = new UnityEngine.Rect[hints_array_length];
    private TouchControl touch_ctrl;
    private int wnd_phase;
    

    // Use this for initialization
    void Start()
    {
        // Images load from Language/<language>/Help/, falling back to the "eng" folder when no
        // language has been saved.
        string str_language = PlayerPrefs.GetString("game_language", "eng");
        arr_txtr_hints[0] = (Texture2D)Resources.Load("Language/" + str_language + "/Help/start_hint", typeof(Texture2D));
        arr_txtr_hints[1] = (Texture2D)Resources.Load("Language/" + str_language + "/Help/Wave_hint", typeof(Texture2D));
        // Zero-size rectangles keep anything from showing before the coroutine computes real ones.
        arr_rect_hints[0] = arr_rect_hints[1] = new Rect(0, 0, 0, 0);
    }

    void Awake()
    {
        // Needs a GameObject named "Main Camera" carrying TouchControl; without it, Find returns
        // null and GetComponent throws.
        touch_ctrl = GameObject.Find("Main Camera").GetComponent<TouchControl>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool ShowOrHideHint(bool flag_visible)
    {
        if (flag_visible == true)
        {
            StartCoroutine(WndShowHintsRoutine());
        }
        else
        {
            // Closing is honoured only in phase 2, when the window is fully open; requests during
            // zoom-in are ignored.
            if (TouchControl.GetWndName() == "hints" && wnd_phase == 2)
                wnd_phase = 3;
        }
        return true;
    }

    private IEnumerator WndShowHintsRoutine(float f_update_time = 0)
    {
        if (f_update_time == 0)
        {
            f_update_time = Time.timeScale == 3f ? Time.deltaTime / 3f : Time.deltaTime;
            if (f_update_time == 0) f_update_time = PlayerPrefs.GetFloat(GameControl.gameSlot + "_default_fps", .016f);
        }
		// With this fixed step each Lerp covers 10 × 0.016 = 16% of the remaining distance per
		// frame, whatever the real frame rate.
		f_update_time = .016f;
		
        TouchControl.SetWndNameForStateNone("hints");
        float f_zoom_koef = 0;
        float f_zoom_koef_max = 20;
        wnd_phase = 1;

        while (TouchControl.GetWndName() == "hints")
        {
            if (wnd_phase == 1)
            {
                // Zoom grows 0 → 3.2 → 5.89 …; it passes 19.5 after about 22 frames, which ends
                // the zoom-in.
                f_zoom_koef = Mathf.Lerp(f_zoom_koef, f_zoom_koef_max, 10 * f_update_time);
                if (f_zoom_koef >= f_zoom_koef_max - .5f)
                {
                    wnd_phase = 2;
                }
            }
            else if (wnd_phase == 2)
            {
                // Any left mouse release anywhere on screen dismisses the hint.
                if (Input.GetMouseButtonUp(0))
                {
                    AudioManager.PlaySound("click");
                    wnd_phase = 3;
                }
            }
            else if (wnd_phase == 3)
            {
                // Mirrors the zoom-in and needs about 21 frames to drop from 19.5 to 0.5.
                f_zoom_koef = Mathf.Lerp(f_zoom_koef, 0, 10 * f_update_time);
                if (f_zoom_koef <= .5f)
                {
                    wnd_phase = 4;
                }
            }
            else if (wnd_phase == 4)
            {
                // Phase 0 matches no branch, so after this the loop only recomputes rectangles
                // until the window name stops being "hints".
                TouchControl.ResetCurrentWndState("hints");
                wnd_phase = 0;
            }

            // The first image's second argument shrinks from 70 to 60 as zoom rises from 0 to 20.
            touch_ctrl.wndCoordHalfWidth(new Rect(0, 0, Screen.width, Screen.height), out arr_rect_hints[0], 0, 70 - f_zoom_koef / 2, f_zoom_koef, false);
            touch_ctrl.wndCoordHalfWidth(new Rect(0, 0, Screen.width, Screen.height), out arr_rect_hints[1], 12, 8, f_zoom_koef, false);
            yield return null;
        }
    }

    void OnGUI()
    {
        // Tied to the window name rather than the phase, so both images stay drawn through zoom-in
        // and zoom-out.
        if (TouchControl.GetWndName() == "hints")
        {
            GUI.DrawTexture(arr_rect_hints[0], arr_txtr_hints[0]);
            GUI.DrawTexture(arr_rect_hints[1], arr_txtr_hints[1]);
        }
    }
}
