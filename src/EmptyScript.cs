/*
 * Loading screen: it shows a full-screen loading texture with a hint text, then loads the scene
 * chosen by values stored in PlayerPrefs. Start hides the texture and initialises TxtBase with the
 * saved language. Update starts LoadLevelRoutine, guarded by flagLoadLevelRoutine. The routine
 * picks the next rotating hint, frees unused assets and calls Application.LoadLevel. OnGUI draws
 * the two text labels on each GUI pass, using the shared TextSettings.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class EmptyScript : MonoBehaviour {
	
	/// <summary>
	/// The routine sets this before its first yield, so Update starts it at most once.
	/// </summary>
	private bool flagLoadLevelRoutine;
	
	private TxtBase txt_base;
	
	string str_language = "eng";
	
	public GUISkin customSkin;
	
	public GUITexture gtLoading;
	
	TextSettings txtset_screen_start = new TextSettings( 18, 0, Color.white, FontStyle.Bold, TextAnchor.MiddleCenter, false, false, true );
	
	Rect wnd_rect_screen_start_level_hint_text;
	Rect wnd_rect_screen_start_level_add_text;
	
	string wnd_str_screen_start_level_hint_text;
	string wnd_str_screen_start_level_add_text;
	
	bool flag_fade_routine;
	
	void Start() {
		
		// The texture starts hidden, fully transparent and at zero scale until the routine makes
		// it opaque and enables it.
		gtLoading.enabled = false;
		
		Color clr = gtLoading.color;
		clr.a = 0f;
		gtLoading.color = clr;
		
		gtLoading.transform.position = Vector3.zero;
		gtLoading.transform.localScale = Vector3.zero;
		
		// TxtBase must sit on the same GameObject; Start runs before the first Update, so Init
		// completes before the routine asks for texts.
		txt_base = GetComponent<TxtBase>();
		
		str_language = PlayerPrefs.GetString( "game_language", "eng" );
		txt_base.Init( str_language );
	}
	
	void Update() {
		if ( !flagLoadLevelRoutine ) {
			StartCoroutine( LoadLevelRoutine() );
		}
	}
		
	IEnumerator LoadLevelRoutine( bool visible = false ) {
		flagLoadLevelRoutine = true;
		
		float f_current_fade = 0f;
		float f_fade_end = 1f;
		float f_time_fade = 5f * Time.deltaTime;
		
		int n_font_size = 30;
		
		gtLoading.transform.localScale = Vector3.zero;
		gtLoading.transform.position = Vector3.zero;
		
		// With position and scale at zero, the pixel inset alone sizes the texture to cover the
		// whole screen.
		gtLoading.pixelInset = new Rect( 0, 0, Screen.width, Screen.height );
		
		Color clr_loading = gtLoading.color;
		clr_loading.a = 1f;
		gtLoading.color = clr_loading;
		
		gtLoading.enabled = true;		
		
		wndCoord( new Rect( 0, 0, Screen.width, Screen.height ), out wnd_rect_screen_start_level_hint_text, 20.0f, 60.0f, 83.0f, 80.0f, false );
		wndCoord( new Rect( 0, 0, Screen.width, Screen.height ), out wnd_rect_screen_start_level_add_text, 20.0f, 85.0f, 83.0f, 95.0f, false );
		
		int n_slot = PlayerPrefs.GetInt( "game_slot", 1 );
		int n_level = PlayerPrefs.GetInt( "game_level", 0 );
		int n_type = PlayerPrefs.GetInt( "game_type", 0 );
		
		int n_current_loading_screen_help = PlayerPrefs.GetInt( n_slot + "_current_loading_screen_help", 0 );
		// The hint index advances only when loading the main menu (level 0). It wraps to 0 once it
		// reaches GetMaxIndex for group 0: with a maximum of 5, the stored index runs 4, 5, 0, so
		// the maximum itself is shown once.
		if ( n_level == 0 ) {
			if ( n_current_loading_screen_help >= txt_base.GetMaxIndex( 0, "none" ) ) {					
				PlayerPrefs.SetInt( n_slot + "_current_loading_screen_help", n_current_loading_screen_help = 0 );
			} else {						
				PlayerPrefs.SetInt( n_slot + "_current_loading_screen_help", ++n_current_loading_screen_help );
			}
		}
		
		
		// The label font size comes from the saved current_size_screen_start, replacing the 18
		// given in the field's initialiser.
		txtset_screen_start.font_size = PlayerPrefs.GetInt( "current_size_screen_start", 0 );
		txtset_screen_start.font_size_koef = 0;			
		wnd_str_screen_start_level_hint_text = txt_base.GetText( 0, n_current_loading_screen_help, "none" );
		wnd_str_screen_start_level_add_text = txt_base.GetText( 8, 10, "none" );
		
		// Assets and garbage are freed while the loading screen is up, before the next scene is
		// loaded.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
				
		// Level numbers are padded to two digits: 7 gives Level_07 and 12 gives Level_12, while 0
		// or a negative number gives Main_Menu.
		string str_load_level = ( n_level > 9 ? "Level_" + n_level : ( n_level > 0 ? "Level_0" + n_level : "Main_Menu" ) );
		// Types 3 and 2 select the _GR and _KD scene variants, such as Level_07_GR; any other type
		// loads the plain name.
		if ( n_type == 3 ) {
			Application.LoadLevel( str_load_level + "_GR" );
		} else if ( n_type == 2 ) {
			Application.LoadLevel( str_load_level + "_KD" );
		} else {
			Application.LoadLevel( str_load_level );
		}
		
		yield return null;
	}
	
	void OnGUI() {
		// Changes the label style of customSkin itself on every pass, then draws whatever texts
		// and rectangles the routine has set.
		GUI.skin = customSkin;

		GUI.skin.label.fontSize = txtset_screen_start.font_size;
		GUI.skin.label.normal.textColor = txtset_screen_start.textColor;
		GUI.skin.label.fontStyle = txtset_screen_start.font_style;
		GUI.skin.label.alignment = txtset_screen_start.text_anchor;
		GUI.skin.label.stretchHeight = txtset_screen_start.stretchHeight;
		GUI.skin.label.stretchWidth = txtset_screen_start.stretchWidth;
		GUI.skin.label.wordWrap = txtset_screen_start.wordWrap;

		GUI.Label( wnd_rect_screen_start_level_hint_text, wnd_str_screen_start_level_hint_text );
		GUI.Label( wnd_rect_screen_start_level_add_text, wnd_str_screen_start_level_add_text );
	}
}
