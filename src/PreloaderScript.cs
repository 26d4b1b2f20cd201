/*
 * Shows a fading loading screen at startup and, on Android, makes sure the main expansion (OBB)
 * file is present before loading the Main_Menu scene. Start zeroes the screen record, fits the
 * orthographic camera and preloader font to the screen's aspect ratio through SetCameraOptions,
 * and hides the loading texture. Update launches the loading coroutine once. That coroutine fades
 * the texture in, then checks the expansion path each frame. If the main file is absent, it
 * requests a fetch and hands off to a polling coroutine that opens the file and loads the scene.
 * OnGUI draws the status text the coroutines pick only while the loading coroutine is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PreloaderScript : MonoBehaviour {
	/// <summary>
	/// SetCameraOptions replaces z with 5.2; y is the camera height and z feeds the bottom offset.
	/// </summary>
	public Vector3 cam_init_pos = new Vector3(0, 50, 0);
	public float cam_init_far = 100f;
	/// <summary>
	/// SetCameraOptions overwrites this with the zoom found for the aspect ratio, and
	/// ortho_size_min becomes half of it.
	/// </summary>
	public float ortho_size_max = 8.15f;
	public float ortho_size_min;
	public float current_top;
	public float current_right;
	public float current_bottom;
	public float current_left;

	/// <summary>
	/// Start zeroes every field of this record before SetCameraOptions fills in the zoom and offset
	/// limits.
	/// </summary>
	StructScreen screen_resolution;

	Touch touch0;
	Touch touch1;

	Transform camera_transform;

	/// <summary>
	/// Each of these two guards makes its step happen at most once: the file load inside the
	/// polling coroutine, and the fetch together with that coroutine.
	/// </summary>
	bool flag_download_OBB_started_routine = false;
	bool flag_fetch_OBB_started = false;

	public GUITexture gtLoading;
	Rect wnd_rect_preloader_screen_text;
	string wnd_str_preloader_screen_text;
	/// <summary>
	/// Set from the first frame of the loading coroutine on; Update and OnGUI both read it.
	/// </summary>
	bool flag_loading_OBB_Routine;

	string str_language = "---";
	TxtBase txt_base;

	TextSettings txtset_preloader_screen_start = new TextSettings(18, 0, Color.white , FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true);

	public GUISkin customSkin;

	/// <summary>
	/// Locks auto-rotation to landscape, picks zoom and menu/game offsets from the aspect ratio,
	/// scales the preloader font and places the camera; returns true in every case.
	/// </summary>
	bool SetCameraOptions(float x_resolution, float y_resolution) {
		Screen.autorotateToLandscapeLeft	= true;
		Screen.autorotateToLandscapeRight	= true;
		Screen.autorotateToPortrait			= false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;

		float f_main_menu_zoon_max = 0f;
		float f_v2_main_menu_max_x = 0f;
		float f_v2_main_menu_min_y = 0f;
		float f_game_zoon_max = 0f;
		float f_v2_game_max_x = 0f;
		float f_v2_game_min_y = 0f;

		cam_init_pos = new Vector3(0, 50, 5.2f);
		// Always at least 1, whichever side is longer; 1920x1080 gives 1.777… A longer screen
		// takes the values of 2.
		float f_divided_res = Mathf.Min(2f, (x_resolution > y_resolution)
			?(x_resolution / y_resolution)
			:(y_resolution / x_resolution));

		// Only ratios from 1 to 2 are handled.
		if ((f_divided_res >= 1) && (f_divided_res <= 2)) {
			float f_long_side = (x_resolution > y_resolution)?(x_resolution):(y_resolution);
			// Scale relative to a 1024-pixel long side: 1920 gives 0.5333.
			screen_resolution.f_font_size_ppi = 1024/f_long_side;
			screen_resolution.str_name_device = string.Empty;

			txtset_preloader_screen_start.font_size += 9;
			// Extra size so the label grows with the long side: with font_size 27 and 0.5333,
			// floor(50.625 - 27) = 23, so OnGUI uses 50, i.e. floor(27 × 1920 / 1024).
			txtset_preloader_screen_start.font_size_koef = (screen_resolution.f_font_size_ppi==0)?0:
				(int)System.Math.Floor( (float)txtset_preloader_screen_start.font_size/screen_resolution.f_font_size_ppi - (float)txtset_preloader_screen_start.font_size);

			// Zoom step per window, chosen by ratio band: 1.777 lies above 1.7 but not above 1.8,
			// giving 0.02625.
			float f_1_koef = (f_divided_res < 1.4f) || (f_divided_res > 1.8f)
				?0.025f:(f_divided_res < 1.5f) || (f_divided_res > 1.7f)
					?0.02625f:0.0268750f;
			float f_2_koef = (f_divided_res<1.8f)?0.0268750f:0.025625f;
			float f_3_koef = 0.006250f;
			float f_start_1 = 1f, f_start_2 = 8.9f, f_start_3 = 14.06f;
			// Ratio windows 0.00625 wide start at [1, 1.00625]; each step moves the window up,
			// lowers the zoom by f_1_koef and raises the x offset by f_2_koef.
			float f_stop_1 = f_start_1+f_3_koef, f_stop_2 = f_start_2+f_1_koef, f_stop_3 = f_start_3+f_2_koef;
			
			// For 1.777 the 125th window, [1.775, 1.78125], matches, giving a zoom of about 5.671
			// and an x offset of about 17.419. If no window matches, every limit stays 0.
			while (f_start_1 <= 2) {
				// The first window holding the ratio sets menu and game limits alike, with fixed y
				// minimums of 5.1 and 6.8, and ends the search.
				if ((f_divided_res >= f_start_1) && (f_divided_res <= f_stop_1)) {
					if (f_divided_res == f_stop_1) {
						f_main_menu_zoon_max=f_stop_2;
						f_v2_main_menu_max_x=f_stop_3;
						f_v2_main_menu_min_y = 5.1f;
						f_game_zoon_max = f_stop_2;
						f_v2_game_max_x = f_stop_3;
						f_v2_game_min_y	= 6.8f;
						break;
					} else {
						f_main_menu_zoon_max = f_stop_2;
						f_v2_main_menu_max_x = f_stop_3;
						f_v2_main_menu_min_y = 5.1f;
						f_game_zoon_max = f_stop_2;
						f_v2_game_max_x = f_stop_3;
						f_v2_game_min_y	= 6.8f;
						break;
					}
				}
					f_start_1+= f_3_koef;
					f_start_2-= f_1_koef;
					f_start_3+= f_2_koef;

					f_stop_1 += f_3_koef;
					f_stop_2 -= f_1_koef;
					f_stop_3 += f_2_koef;
			}
		}

		screen_resolution.main_menu_resolution = new Vector2(x_resolution, y_resolution);
		screen_resolution.device_resolution = f_divided_res;
		screen_resolution.main_menu_zoom_max = f_main_menu_zoon_max;
		// The minimum zoom is half the maximum, and the minimum point sits that far beyond the
		// maximum x.
		screen_resolution.main_menu_zoom_min = screen_resolution.main_menu_zoom_max / 2f;
		screen_resolution.v2_main_menu_max = new Vector2(f_v2_main_menu_max_x, 0);
		screen_resolution.v2_main_menu_min = new Vector2(screen_resolution.v2_main_menu_max.x +
			screen_resolution.main_menu_zoom_min, f_v2_main_menu_min_y);

		screen_resolution.game_zoom_max = f_game_zoon_max;
		screen_resolution.game_zoom_min = screen_resolution.game_zoom_max / 2f;
		screen_resolution.v2_game_max = new Vector2(f_v2_game_max_x, 0);
		screen_resolution.v2_game_min = new Vector2( screen_resolution.v2_game_max.x + 
			screen_resolution.game_zoom_min, f_v2_game_min_y);

		ortho_size_max = screen_resolution.main_menu_zoom_max;
		current_top = screen_resolution.v2_main_menu_max.x;
		
		Camera.main.orthographicSize = ortho_size_max;
		ortho_size_min = ortho_size_max / 2f;

		current_right = 0;
		// With top 17.419 and z 5.2 the camera z is -(17.419 - 10.4), about -7.019.
		current_bottom = (current_top - (cam_init_pos.z * 2)) * -1;
		current_left = 0;
		
		camera_transform.position = new Vector3(cam_init_pos.x, cam_init_pos.y, current_bottom);
		Camera.main.farClipPlane = cam_init_far;
		Application.targetFrameRate = 60;
		return true;
	}

	IEnumerator OBBProcessLoadingRoutine() {
		// At timeScale 3 the frame step is divided by 3; a zero step falls back to the stored
		// default, or 0.016 if none is stored.
		float f_update_time = Time.timeScale == 3?Time.deltaTime/3f:Time.deltaTime;
		if (f_update_time == 0)
			f_update_time = PlayerPrefs.GetFloat("0_default_fps", 0.016f);
		
		flag_loading_OBB_Routine = true;
		float f_current_fade = 0, f_fade_end = 1f;
		// The lerp factor is fixed from the first frame's step (the fallback when its deltaTime is
		// 0) and is not recomputed during the fade.
		float f_time_fade = 5f * f_update_time; 

		// The texture covers the screen through pixelInset, so its transform is zeroed.
		gtLoading.transform.localScale = Vector3.zero;
		gtLoading.transform.position = Vector3.zero;
		gtLoading.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

		Color txtr_cl_loading = gtLoading.color;
		txtr_cl_loading.a = 1f;
		gtLoading.color = txtr_cl_loading;
		gtLoading.enabled = true;
		wndCoord(new Rect(0, 0, Screen.width, Screen.height), 
                out wnd_rect_preloader_screen_text, 20, 60, 83, 80, false);
		while (true) {				
			// A lerp factor of 0.08 (from a step of 0.016) gives alpha 1 - 0.92ⁿ: slot 5 text
			// appears at step 9, and this branch stops once alpha reaches 0.99, after 56 steps.
			if (f_current_fade + 0.01f < f_fade_end) {
				f_current_fade = Mathf.Lerp(f_current_fade, f_fade_end, f_time_fade);	
				txtr_cl_loading.a = f_current_fade;
				gtLoading.color = txtr_cl_loading;
				if (f_current_fade >= f_fade_end/2) {
					wnd_str_preloader_screen_text = txt_base.GetSlotText(str_language, 5);
				}
			} else {
                // Off Android no expansion file is checked and slot 6 is shown.
                if (!GooglePlayDownloader.RunningOnAndroid()) {
                    wnd_str_preloader_screen_text = txt_base.GetSlotText(str_language, 6);
                } else {
                    string OBBexpPath = GooglePlayDownloader.GetExpansionFilePath();
                    if (OBBexpPath == null) {
                        //Не удалось получить путь к файлу OBB
                        wnd_str_preloader_screen_text = txt_base.GetSlotText(str_language, 6);
                    } else {
                        string OBBmainPath = GooglePlayDownloader.GetMainOBBPath(OBBexpPath);
                        if (OBBmainPath == null) {
                            // While the main file is missing this runs every frame, so the fetch
                            // and its polling coroutine are started only once.
                            if (!flag_fetch_OBB_started) {
                                flag_fetch_OBB_started = true;
                                GooglePlayDownloader.FetchOBB();
                                StartCoroutine(loadFileOBBRoutine(OBBexpPath));
                            }
                        } else {
                            //обновлять не нужно - грузим игру
                            Application.LoadLevel("Main_Menu");
                        } 
                    } 
                }               	
			}
			// The loop has no exit; it repeats once per frame for as long as this object lives.
			yield return null;
		}
	}

	/// <summary>
	/// Polls for the main OBB path every half second while showing slot 7. It then opens the file
	/// once through the WWW cache and loads Main_Menu on success, or shows slot 6 on error.
	/// </summary>
	protected IEnumerator loadFileOBBRoutine(string OBBexpPath){
		string OBBmainPath;
		do {
			yield return new WaitForSeconds(0.5f);
			OBBmainPath = GooglePlayDownloader.GetMainOBBPath(OBBexpPath);
			wnd_str_preloader_screen_text = txt_base.GetSlotText(str_language, 7);
		} while (OBBmainPath == null);

		if (!flag_download_OBB_started_routine) {
			flag_download_OBB_started_routine = true;
			var uri = "file://" + OBBmainPath;
            var www = WWW.LoadFromCacheOrDownload(uri,0);
            yield return www;
            if (www.error == null) {
                Application.LoadLevel("Main_Menu");
            } else {
                wnd_str_preloader_screen_text = txt_base.GetSlotText(str_language, 6);
            }
		}
	}

	// Use this for initialization
	void Start () {
		// Must be set before SetCameraOptions, which moves this transform.
		camera_transform = transform;


		screen_resolution.str_name_device = "none";
		screen_resolution.main_menu_resolution = screen_resolution.v2_main_menu_max = 
			screen_resolution.v2_main_menu_min = screen_resolution.v2_game_max = 
			screen_resolution.v2_game_min = new Vector3(0, 0, 0);

		screen_resolution.device_resolution = 
			screen_resolution.main_menu_zoom_max =
			screen_resolution.main_menu_zoom_min =
			screen_resolution.game_zoom_max =
			screen_resolution.game_zoom_min = 0;

		screen_resolution.f_font_size_ppi = 0f;

		// Runs before txt_base is fetched; SetCameraOptions does not use it.
		SetCameraOptions((float)Screen.width, (float)Screen.height);
		flag_loading_OBB_Routine = false;

		// Hidden and fully transparent until the loading coroutine fades it in.
		gtLoading.enabled = false;
		Color c = gtLoading.color;
		c.a = 0;
		gtLoading.color = c;
		gtLoading.transform.position = Vector3.zero;
		gtLoading.transform.localScale = Vector3.zero;

		txt_base = GetComponent<TxtBase>();
		str_language = PlayerPrefs.GetString("game_language", "eng");
	}
	
	// Update is called once per frame
	void Update () {
		// The coroutine sets the flag inside StartCoroutine, before its first yield, so only one
		// instance starts.
		if (!flag_loading_OBB_Routine) StartCoroutine( OBBProcessLoadingRoutine() );
	}

	void OnGUI () {
		if (flag_loading_OBB_Routine) {
			GUI.skin = customSkin;
			// The skin's label style is rewritten on every GUI call with the screen-scaled size.
			GUI.skin.label.fontSize		= txtset_preloader_screen_start.font_size + txtset_preloader_screen_start.font_size_koef;
			GUI.skin.label.normal.textColor	= txtset_preloader_screen_start.textColor;
			GUI.skin.label.fontStyle	= txtset_preloader_screen_start.font_style;
			GUI.skin.label.alignment	= txtset_preloader_screen_start.text_anchor;
			GUI.skin.label.stretchHeight= txtset_preloader_screen_start.stretchHeight;
			GUI.skin.label.stretchWidth = txtset_preloader_screen_start.stretchWidth;
			GUI.skin.label.wordWrap		= txtset_preloader_screen_start.wordWrap;

			GUI.Label(wnd_rect_preloader_screen_text, wnd_str_preloader_screen_text);
		}

	}
}
