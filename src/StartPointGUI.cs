/*
 * Draws an on-screen start marker for the next wave using immediate-mode GUI. The marker sits at
 * this object's screen position, clamped inside the screen margins, and pulses in size. Its arrow
 * points from the start point toward the world point under the clamped position. Clicking it
 * starts the wave. While the marker is shown, OnGUI also feeds the countdown progress to the
 * CicleStartPointAnimation on an indicator that Start instantiates. Start must run before
 * PauseTimer or VisibleStartPoint(false), because both use that animation.
 */
using UnityEngine;

public class StartPointGUI : MonoBehaviour 
{
    //handle
	private GameObject go_hints = null;
    private Hints hints_module = null;
    //~handle

	//GUI (элементы интерфейса)
	public GUIStyle GuiNoButton;
	
	/// <summary>
	/// A value of 0 means "not paused". PauseTimer(true) saves the animation percent only while
	/// this is 0, so repeated pause calls keep the first saved value.
	/// </summary>
	private float pause_percent = 0;
	private AudioBackground audio_background;
	
	//Стартовая точка (обнуляем счетчик врем., показывыем участок)
	public Texture textureCursor;
	public Texture textureImg;
	//~Стартовая точка
	
	private bool indicator_expand = false;
	
	/// <summary>
	/// Used directly as a per-frame lerp factor instead of Time.deltaTime. Start overwrites it from
	/// PlayerPrefs, with 0.016 as the default.
	/// </summary>
	private float f_update_time = 0.016f;
	
	/// <summary>
	/// Oscillates between the thresholds 0.95 and 1.05. With a factor of 0.016 * 1.2 = 0.0192, one
	/// frame moving from 1.0 toward 1.2 adds about 0.0038.
	/// </summary>
	private float indicator_scale_factor = 1f;
	
	//Старт волны
	private float time_enabled = 0;
	//~Старт волны
	
	//StartPoint (
	private bool point_enabled = false;
	private bool first_start_point = true;
	public Transform StartPointIndicator;
	private GameObject StrPntInd;
	private CicleStartPointAnimation ScriptSPAnimation;
	//~StartPoint (
	
	private float timer_local_scale;
	private WaveStartPoint wave_start_point;
	private TouchControl touch_ctrl;
	
	public void PauseTimer(bool flag_pause)
	{
		if (flag_pause)
		{
			if (pause_percent == 0)
			{
				point_enabled = false;
				
				pause_percent = ScriptSPAnimation.GetPercent();
				ScriptSPAnimation.SetPercent(0);
			}
		}
		else
		{
			ScriptSPAnimation.SetPercent(pause_percent);
			pause_percent = 0;
			
			wave_start_point.VisibleActualStartPoint(!first_start_point);
		}
	}
	
	public void VisibleStartPoint(bool flag_visible, bool flag_timer = false)
	{
		if (flag_visible)
		{
			point_enabled = true;
			// A true first_start_point disables the countdown update in OnGUI. It also makes
			// PauseTimer(false) pass false to VisibleActualStartPoint.
			first_start_point = !flag_timer;
		}
		else
		{
			point_enabled = false;
			ScriptSPAnimation.SetPercent(0);
			first_start_point = !flag_timer;
		}
	}
	
	void Start()
	{
        go_hints = GameObject.Find("Hints");
        if (go_hints != null)
            hints_module = go_hints.GetComponent<Hints>();

		audio_background = GameObject.Find("AudioBackground").GetComponent<AudioBackground>();
		wave_start_point = GameObject.Find("UI").GetComponent<WaveStartPoint>();
		
		//StartPoint
		if (StrPntInd == null)
		{
			StrPntInd = (GameObject)Instantiate(StartPointIndicator.gameObject, transform.position, Quaternion.Euler(0f, 180f, 0f));
			ScriptSPAnimation = StrPntInd.GetComponent<CicleStartPointAnimation>();
		}
		//~StartPoint
		
		timer_local_scale = (Camera.main.orthographicSize * 2.45f) / 100;
		StrPntInd.transform.localScale = new Vector3(timer_local_scale, 0, timer_local_scale);
		
		f_update_time = PlayerPrefs.GetFloat (GameControl.gameSlot + "_default_fps", 0.016f);
		touch_ctrl = GameObject.Find("Main Camera").GetComponent<TouchControl>();
	}
	
	//--------------------------------------------------------------------------------------------------
	// Update
	//--------------------------------------------------------------------------------------------------
	void Update() 
	{
		//Увеличить/уменьшить кружок-индикатор
		if (indicator_expand && indicator_scale_factor >= 1.05f || !indicator_expand && indicator_scale_factor <= 0.95f)
		{
			indicator_expand = !indicator_expand;
		}
		if (indicator_expand)
		{
			indicator_scale_factor = Mathf.Lerp (indicator_scale_factor, 1.2f , f_update_time * 1.2f);
		}
		else
		{
			indicator_scale_factor = Mathf.Lerp (indicator_scale_factor, 0.8f , f_update_time * 1.2f);
		}
		//~Увеличить/уменьшить кружок-индикатор
	}

	//--------------------------------------------------------------------------------------------------
	// OnGUI
	//--------------------------------------------------------------------------------------------------
	void OnGUI() 
	{
		//StartPoint
		if (point_enabled && SpawnManager.GetWaveActual())
		{
			// Keeps the marker within 5–95% of the screen width and 20–80% of the screen height.
			Vector3 v3 = Camera.main.WorldToScreenPoint(transform.position);
			//Адаптация выпадения за экран (x)
			if (v3.x > Screen.width * 0.95f)
			{
				v3.x = Screen.width * 0.95f;
			}
			if (v3.x < Screen.width * 0.05f)
			{
				v3.x = Screen.width * 0.05f;
			}
			//Адаптация выпадения за экран (y)
			if (v3.y > Screen.height * 0.8f)
			{
				v3.y = Screen.height * 0.8f;
			}
			if (v3.y < Screen.height * 0.2f)
			{
				v3.y = Screen.height * 0.2f;
			}
			
			//Поворот в сторону врата
			Ray ray = Camera.main.ScreenPointToRay(v3);
			RaycastHit hit;
			Physics.Raycast(ray, out hit, Mathf.Infinity);
			
			Vector3 hitVector3 = hit.point;
			hitVector3.y = 0;
			Vector3 v3_position = transform.position;
			v3_position.y = 0;
			
			float angle = Vector3.Angle(v3_position, hitVector3);

			// Converts the x/z direction from the start point to the hit point into degrees for
			// GUI rotation.
			angle = (float)(Mathf.Atan2(hitVector3.z - v3_position.z, hitVector3.x - v3_position.x) * -180 / 3.14159265) + 90;
			//~Поворот в сторону врата

			Rect rect_tex_ind;
			Rect rect_tex_cicle;
			Rect rect_tex_timer;
			
			//Установить в зависимости от разрешения (iPad)
			if (touch_ctrl.GetNameDevice() == "iPadA")
			{
				// GUI rectangles use a top-left origin, so the screen y is flipped. The iPadA
				// sizes are twice the default ones.
				rect_tex_ind = new Rect(v3.x - 100, Screen.height - v3.y - 100, 200, 200);
				rect_tex_cicle = new Rect(v3.x - 42, Screen.height - v3.y - 42, 84, 84);
				rect_tex_timer = new Rect(rect_tex_cicle.x - 12, rect_tex_cicle.y - 12, rect_tex_cicle.width + 25, rect_tex_cicle.height + 25);
			}
			else
			{
				rect_tex_ind = new Rect(v3.x - 50, Screen.height - v3.y - 50, 100, 100);
				rect_tex_cicle = new Rect(v3.x - 21, Screen.height - v3.y - 21, 42, 42);
				rect_tex_timer = new Rect(rect_tex_cicle.x - 8, rect_tex_cicle.y - 8, rect_tex_cicle.width + 17, rect_tex_cicle.height + 17);
			}
			//~Установить в зависимости от разрешения (iPad)
			
			
			Vector2 pivot_point = new Vector2(v3.x, Screen.height - v3.y);
			
			// The GUI matrix is saved and restored around each draw so that only one texture is
			// rotated or scaled. The arrow is rotated and scaled; the circle is only scaled.
			Matrix4x4 matrix_gui = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle, pivot_point);
			GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(indicator_scale_factor, indicator_scale_factor), pivot_point);
			GUI.DrawTexture(rect_tex_ind, textureCursor);
			GUI.matrix = matrix_gui;
			
			matrix_gui = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(indicator_scale_factor, indicator_scale_factor), pivot_point);
			GUI.DrawTexture(rect_tex_cicle, textureImg);
			GUI.matrix = matrix_gui;
			
			Vector3 curr_v3;
			curr_v3.x = hitVector3.x;
			curr_v3.y = 0;
			curr_v3.z = hitVector3.z;
			// Gives the animation the ground point, rectangle, scale and pivot it needs to draw
			// the timer in step with the marker.
			ScriptSPAnimation.timer_transform.position = curr_v3;
			ScriptSPAnimation.timerRectTexture = rect_tex_timer;
			ScriptSPAnimation.indicatorScaleFactor = indicator_scale_factor;
			ScriptSPAnimation.indicatorPivot = pivot_point;
			
			//Событие нажатия на кружок-индикатор
			if (GUI.Button(rect_tex_ind, string.Empty, GuiNoButton))
			{
				// Clicks are accepted only when no window is open or the open window is named
				// "hints".
				if (TouchControl.GetWndFreeStatus() || TouchControl.GetWndName() == "hints")
				{
					//Показать подсказку-кружок на старте волны
	                if ((go_hints != null) && (PlayerPrefs.GetInt (GameControl.gameSlot + "_level_win_1_1", 0) == 0))
	                    hints_module.ShowOrHideHint(false);
					
					//Звуковые эффекты
	                if (SpawnManager.GetCurrentWave() == 0 || GameControl.flag_wave_back)
	                    audio_background.SetCurrentState(11);
	                else
						AudioManager.PlaySound("start_wave");
					
					if (GameControl.flag_wave_back)
					{
						GameControl.flag_wave_back = false;
						time_enabled = 0;
					}
					
					// The countdown is cleared before spawning. UI.enableSpawnButton is set to
					// false only when the game has not ended and SpawnManager.Spawn() returns
					// true.
					ScriptSPAnimation.SetPercent(0);			
					
					//Пустить волну
					if (GameControl.gameState != _GameState.Ended && SpawnManager.Spawn())
						UI.enableSpawnButton = false;
				}
			}
			
			if (!(first_start_point))
			{
				// The percentage is measured from the moment the marker appeared. With
				// waitDuration 20, time_enabled 5 and 10 s since the last spawn, this gives (10 -
				// 5) * 100 / 15 ≈ 33.3.
				float time_curr_percent = ((Time.time - SpawnManager.timeLastSpawn - time_enabled) * 100) / (SpawnManager.waitDuration - time_enabled);
				if (time_curr_percent >= 100)
				{
					ScriptSPAnimation.SetPercent(0);
				}
				else
				{
					ScriptSPAnimation.SetPercent(time_curr_percent);	
				}
			}
		}
		//~StartPoint
		else
		{
			//Reset Wave Back Timer
			if (pause_percent == 0)
				time_enabled = Time.time - SpawnManager.timeLastSpawn;
		}
	}
}
