/*
 * Runs the slide-in help screens and the purchase window as coroutines over shared partial-class
 * state, plus the hit test both use. Each window moves through stages held in n_smooth_view: it
 * slides past its rest position, settles back, waits for input, slides away, then restores wndView
 * and ends. wndView names the open window and its context (librarium, pause_librarium, levels),
 * and each routine loops only while wndView holds one of its values. wndViewTrigger passes control
 * between chained help windows. StartStopWndMarket opens the market or asks it to close through
 * flag_market_off, and purchases go through market_buy_script, with flag_process_market_buy
 * blocking repeat buys.
 */
using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour {

/// <summary>
/// Chains two help windows: the first opens in slot 1 and, when dismissed, hands over to slot 2
/// instead of restoring wndView; the second then closes normally.
/// </summary>
IEnumerator StartHelpScreenRoutine(int nFirstHelp, int nSecondHelp, int nThirdHelp = 0, float f_update_time = 0) {
  f_update_time = 0.016f;
  StartCoroutine(WndHelpRoutine(nFirstHelp, 1, 2));
  // The second help is started only after the first one sets wndViewTrigger to "help_2_start",
  // on closing, or at once when it is skipped.
  while (wndViewTrigger != "help_2_start") { yield return null; } // wait until the second help is shown
	// Started with nNextWindow 0, so this window restores wndView when it closes.
	StartCoroutine(WndHelpRoutine(nSecondHelp, 2));
	yield return null; // finish
}

/// <summary>
/// Loads help image nHelp into slot nWindow (1..3), slides it in, waits for a tap on OK and slides
/// it out. It then either restores the previous wndView or, when nNextWindow is set, signals that
/// window to start through wndViewTrigger.
/// </summary>
IEnumerator WndHelpRoutine(int nHelp, int nWindow, int nNextWindow = 0, float f_update_time = 0) {
  // Each Lerp below uses this fixed step whatever the real frame time. With factor 20 the window
  // covers 0.32 of the remaining distance per frame, and with factor 10 it covers 0.16.
  f_update_time = 0.016f;
  // Slot numbers 1..3 map to indexes 0..2 of wnd_txtr_help and wndRectHelp.
  int n_num_window = nWindow - 1;
  // Pads the number to two digits: 7 gives "help_screen_07", 12 gives "help_screen_12", and 0 or
  // any negative value gives "help_screen_00".
  string str_help = (nHelp > 9) ? "help_screen_" + nHelp : (nHelp > 0) ? "help_screen_0" + nHelp : "help_screen_00";

  // The resource path is Language/<selected language>/Help/<name>, so the image follows
  // str_game_select_language.
  wnd_txtr_help[n_num_window] = (Texture2D) Resources.Load("Language/" + str_game_select_language + "/Help/" + str_help, typeof(Texture2D));
  wnd_txtr_button_help = (Texture2D) Resources.Load("main_gui/button_ok", typeof(Texture2D));
  float f_wnd_margin_width = 0.1f;
  float f_wnd_margin_top = 0.15f;
  Vector2 v2_aspect = new Vector2(4f, 3f);
  
  // nHelp -1, a slot outside 1..3 or a rejected TestWndRes skips the whole window; only the
  // chaining in the else branch still runs.
  if (nHelp != -1 && nWindow >= 1 && nWindow <= 3 && TestWndRes("help_" + nWindow)) {
    // выбираем параметры отображения окна для iPad, iPhone 5, 4, увеличеного разрешения, мобильных устройств (1, 2), Android N
    if (screen_resolution.str_name_device == "iPadA") {
      // none
    } else if (screen_resolution.str_name_device == "iPad/2") {
      // none
    } else if (screen_resolution.str_name_device == "iPhone5") {
      // Side margins are fractions of screen width per device; the iPad names keep the base 0.1.
      f_wnd_margin_width += 0.1f;
    } else if (screen_resolution.str_name_device == "iPhone4") {
      f_wnd_margin_width += 0.05f;
    } else { // Android and other
      // device_resolution from 1.1 to 1.9999 widens the margin by 0.01 per tenth, so 1.5 gives 0.1
      // + 0.05 = 0.15. Values below 1.1, from 2.0 up, or in the small gaps between ranges (such as
      // 1.19995) add nothing.
      if (screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f) { // 1.1
        f_wnd_margin_width += 0.01f;
      } else if (screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f) { // 1.2
        f_wnd_margin_width += 0.02f;
      } else if (screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f) { // 1.3
        f_wnd_margin_width += 0.03f;
      } else if (screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f) { // 1.4
        f_wnd_margin_width += 0.04f;
      } else if (screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f) { // 1.5
        f_wnd_margin_width += 0.05f;
      } else if (screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f) { // 1.6
        f_wnd_margin_width += 0.06f;
      } else if (screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f) { // 1.7
        f_wnd_margin_width += 0.07f;
      } else if (screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f) { // 1.8
        f_wnd_margin_width += 0.08f;
      } else if (screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f) { // 1.9
        f_wnd_margin_width += 0.09f;
      }
    }

    // аппроксимируем пропорции
    float f_x_start = Screen.width * f_wnd_margin_width;
    float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
    // The window starts one screen height above its rest position, off the top. Example on
    // 1920x1080 with margins of 0.15 and 0.15: x is 288, width 1344, height 1344 / (4/3) = 1008,
    // start y 162 - 1080 = -918 and rest y 162.
    float f_y = Screen.height * f_wnd_margin_top - Screen.height;
    float f_width = f_x_end - f_x_start;
    float f_height = f_width / (v2_aspect.x / v2_aspect.y);
	  wndRectHelp[n_num_window] = new Rect(f_x_start, f_y, f_width, f_height); // старт окна
    int n_smooth_view = 1; // переход к 2-му состоянию

    // плавно показываем окно помощи
    float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
    // The hide target is one screen height below rest (162 + 1080 = 1242 in the example), so the
    // help window leaves through the bottom.
    float wnd_rect_hide_y = Screen.height * f_wnd_margin_top + Screen.height;

    // The librarium, pause-librarium and levels contexts get a _help suffix so they can be
    // restored on close. A context already in a _help state is kept, and any other view becomes
    // plain "help".
    if (wndView == "librarium") { wndView = "librarium_help"; }
    else if (wndView == "pause_librarium") { wndView = "pause_librarium_help"; }
    else if (wndView == "levels") { wndView = "levels_help"; }
    else if (wndView != "librarium_help" && wndView != "levels_help" && wndView != "pause_librarium_help") { wndView = "help"; }
    // Marks this slot as active; the tap check in stage 3 reacts only while the trigger still
    // names this slot.
    wndViewTrigger = "help_" + nWindow; // запускаем внешнюю функцию, что бы та запустила текущую по очереди

    // Stage 1 slides down to 25 px below rest, stage 2 eases back up to rest, stage 3 waits for
    // OK, stage 4 slides out and stage 5 ends the loop.
    while (n_smooth_view < 5) {
      if (n_smooth_view == 1) {
		    wndRectHelp[n_num_window].y = Mathf.Lerp(wndRectHelp[n_num_window].y, wnd_rect_normal_y + 25f, 20f * f_update_time);
        // Lerp never reaches its target exactly, so each stage switches when it is within 1 px: at
        // 24 of the 25 px overshoot here, and at 1 px from rest in stage 2.
        if (wndRectHelp[n_num_window].y >= wnd_rect_normal_y + 24f) { n_smooth_view = 2; }
      } else if (n_smooth_view == 2) {
		    wndRectHelp[n_num_window].y = Mathf.Lerp(wndRectHelp[n_num_window].y, wnd_rect_normal_y, 20f * f_update_time);
        if (wndRectHelp[n_num_window].y <= wnd_rect_normal_y + 1f) { n_smooth_view = 3; }
      } else if (n_smooth_view == 3) {
        // Only single-finger input counts; two or more touches are ignored.
        if (Input.touchCount == 1 && wndViewTrigger == "help_" + nWindow) {
          touch0 = Input.GetTouch(0);
          if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) {
            // Tracks whether the finger is over the OK button while pressing or dragging.
            flag_perekat_button_help = ClickOnElement(wnd_rect_button_help, Input.mousePosition);
          } else if (touch0.phase == TouchPhase.Ended) {
            flag_perekat_button_help = false;
            // The window closes only if the finger is lifted over OK, so sliding off the button
            // cancels the tap.
            if (ClickOnElement(wnd_rect_button_help, Input.mousePosition)) {
              AudioManager.PlaySound("click");
              n_smooth_view = 4;
            }
          }
        }
      } else if (n_smooth_view == 4) {
		    wndRectHelp[n_num_window].y = Mathf.Lerp(wndRectHelp[n_num_window].y, wnd_rect_hide_y, 10f * f_update_time);
        if (wndRectHelp[n_num_window].y >= wnd_rect_hide_y - 1f) {
          // Parks the rect at -2000 so that neither the window nor its OK button is placed on
          // screen.
          wndRectHelp[n_num_window].x = wndRectHelp[n_num_window].y = -2000f;
          // Without a follow-up window, each _help context returns to its base view and any other
          // view becomes close_window, which the end of the routine turns into none.
          if (nNextWindow == 0) {
            if (wndView != "librarium_help" && wndView != "pause_librarium_help" && wndView != "levels_help") {
              wndView = "close_window";
              wndViewTrigger = "none";
            }
            else if (wndView == "librarium_help") {
              wndView = "librarium";
              wndViewTrigger = "none";
            }
            else if (wndView == "pause_librarium_help") {
              wndView = "pause_librarium";
              wndViewTrigger = "none";
            }
            else if (wndView == "levels_help") {
              wndView = "levels";
              wndViewTrigger = "none";
            }
            flag_not_visible_notify = false;
          }
          n_smooth_view = 5;
          // With a follow-up, wndView stays in its help state and the trigger, for example
          // "help_2_start", releases the waiting StartHelpScreenRoutine.
          if (nNextWindow != 0) {
            wndViewTrigger = "help_" + nNextWindow + "_start";
          }
        }
      }


      // Button rects are recomputed from the moving window each frame; on the final frame they
      // keep their last values instead of following the parked rect.
      if (n_smooth_view != 5) {
        // help
        wndCoord(wndRectHelp[n_num_window], out wnd_rect_button_help, 45.5f, 66f, 9f, false); // button ok
        wndCoord(wndRectHelp[n_num_window], out wnd_rect_button_help_min, 46f, 66.5f, 8.5f, false); // button ok min
      }

      yield return null;
    }
  } else if (nNextWindow != 0) {
    // In this case the window is never shown and wndView is left untouched.
    wndViewTrigger = "help_" + nNextWindow + "_start";
  }

  // Clears close_window only; restored librarium, pause_librarium or levels views are left as set.
  if (wndView == "close_window") { wndView = "none"; wndViewTrigger = "none"; }
}

// запускает/убирает меню покупки
public void StartStopWndMarket(float f_update_time = 0) {
  f_update_time = 0.016f;
  // Acts on the current view. From none it hides the in-game market UI, pauses and opens the
  // market. From pause_librarium it opens the market without pausing again. While the market is
  // open it only raises flag_market_off, which the routine acts on in stage 3. Any other view does
  // nothing.
  if (wndView == "none") {
    GameControl.VisibleMarketUI(false, f_update_time);
    MenuPause(true, false);
    StartCoroutine(WndMarketRoutine());
  } else if (wndView == "pause_librarium") {
    StartCoroutine(WndMarketRoutine());
  } else if (wndView == "market" || wndView == "pause_librarium_market") {
    flag_market_off = true; // пытаемся выйти из меню, если не получится то оно будет возобновлено в роутине
  }
}

// функция для опроса market buy
public void SetFlagProcessMarketBuy(bool flag) { flag_process_market_buy = flag; }

// вид и поведение окна покупок
public IEnumerator WndMarketRoutine(float f_update_time = 0) {
  // прогрузка
  wnd_txtr_market_full = (Texture2D) Resources.Load("Market/Market_01", typeof(Texture2D));
  wnd_txtr_market_small = (Texture2D) Resources.Load("Market/Market_02", typeof(Texture2D));
  wnd_txtr_market_medium = (Texture2D) Resources.Load("Market/Market_03", typeof(Texture2D));
  wnd_txtr_market_large = (Texture2D) Resources.Load("Market/Market_04", typeof(Texture2D));

  wnd_txtr_market_frame_big = (Texture2D) Resources.Load("LevelGUI/frame_big", typeof(Texture2D));
  wnd_txtr_market_golden_bars = (Texture2D) Resources.Load("LevelGUI/gold_bars", typeof(Texture2D));
  wnd_txtr_market_ok = (Texture2D) Resources.Load("main_gui/button_ok", typeof(Texture2D));
  txtr_font_white = (Texture2D) Resources.Load("LevelGUI/font_white", typeof(Texture2D)); // загружаем шрифт
  txtr_font_slash_white = (Texture2D) Resources.Load("LevelGUI/font_slash_white", typeof(Texture2D)); // загружаем шрифт
  wnd_txtr_market_close = (Texture2D) Resources.Load("main_gui/button_back", typeof(Texture2D));

  // As in the help routine, the argument is replaced by a fixed 0.016 s step, so the zero test
  // below always passes and only TestWndRes decides.
  f_update_time = 0.016f;
  float f_wnd_margin_width = 0f;
  float f_wnd_margin_top = 0.08f;
  Vector2 v2_aspect = new Vector2 (2f, 1f); // пропорции окна

  if (f_update_time != 0 && TestWndRes("market")) { // отсекаем время, если оно равно нулю (при этом не выполняются условия)
    // меняем состояние
         if (wndView == "librarium") { wndView = "librarium_market"; }
    else if (wndView == "pause_librarium") { wndView = "pause_librarium_market"; }
    else { wndView = "market"; }

    // выбираем размер для iPad, iPhone 5, 4, увеличеного разрешения, мобильных устройств (1, 2), Android N
      if (screen_resolution.str_name_device == "iPadA") {
        // none
      } else if (screen_resolution.str_name_device == "iPad/2") {
        // none
      } else if (screen_resolution.str_name_device == "iPhone5") {
        // none
      } else if (screen_resolution.str_name_device == "iPhone4") {
        // none
      } else { // Android and other
        // Uses the same width table as the help window, but from a base of 0 and only on devices
        // outside the four named ones.
        if (screen_resolution.device_resolution >= 1.1f && screen_resolution.device_resolution <= 1.1999f) { // 1.1
          f_wnd_margin_width += 0.01f;
        } else if (screen_resolution.device_resolution >= 1.2f && screen_resolution.device_resolution <= 1.2999f) { // 1.2
          f_wnd_margin_width += 0.02f;
        } else if (screen_resolution.device_resolution >= 1.3f && screen_resolution.device_resolution <= 1.3999f) { // 1.3
          f_wnd_margin_width += 0.03f;
        } else if (screen_resolution.device_resolution >= 1.4f && screen_resolution.device_resolution <= 1.4999f) { // 1.4
          f_wnd_margin_width += 0.04f;
        } else if (screen_resolution.device_resolution >= 1.5f && screen_resolution.device_resolution <= 1.5999f) { // 1.5
          f_wnd_margin_width += 0.05f;
        } else if (screen_resolution.device_resolution >= 1.6f && screen_resolution.device_resolution <= 1.6999f) { // 1.6
          f_wnd_margin_width += 0.06f;
        } else if (screen_resolution.device_resolution >= 1.7f && screen_resolution.device_resolution <= 1.7999f) { // 1.7
          f_wnd_margin_width += 0.07f;
        } else if (screen_resolution.device_resolution >= 1.8f && screen_resolution.device_resolution <= 1.8999f) { // 1.8
          f_wnd_margin_width += 0.08f;
        } else if (screen_resolution.device_resolution >= 1.9f && screen_resolution.device_resolution <= 1.9999f) { // 1.9
          f_wnd_margin_width += 0.09f;
        }
        // These devices also move the top margin from 0.08 to 0.12.
        f_wnd_margin_top += 0.04f;
      }
    // аппроксимируем пропорции
    float f_x_start = Screen.width * f_wnd_margin_width;
    float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
    // The 2:1 window starts one screen height above rest. Example for 1920x1080 Android at 1.5:
    // margin 0.05, x 96, width 1728, height 864, top 0.12, so rest y is 129.6 and start y is
    // -950.4.
    float f_y = Screen.height * f_wnd_margin_top - Screen.height;
    float f_width = f_x_end - f_x_start;
    float f_height = f_width / (v2_aspect.x / v2_aspect.y);
    wndRect = new Rect(f_x_start, f_y, f_width, f_height); // старт окна
    int n_smooth_view = 1; // переход к 2-му состоянию

    // плавно показываем окно меню покупки
    float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
    // Unlike help, the market leaves upward: the hide target equals the start position, -950.4 in
    // the example.
    float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;
    // Cleared so that a close request made before this open does not close the window at once.
    flag_market_off = false;
    // In game (not on the main map), background audio switches to state 0 while the market is
    // open; state 6 is set back on close.
    if (!mapMainMenu) { audio_background.SetCurrentState(0, -1); }
    // Fades in only if no fade coroutine is already running.
    if (!flag_fade_routine) { StartCoroutine(fadeRoutine(true, f_update_time)); }

    // True in game and false on the main map. It is passed to the insufficient-resources window
    // together with the matching key prefix, for example "IR_map_" + "market_full_treasury".
    bool flag_game_or_map = (mapMainMenu) ? false : true;
    string str_ir_prefix = (mapMainMenu) ? "IR_map_" : "IR_notify_";

    // These per-slot values are read once here and are not refreshed while the window stays open;
    // a missing key gives -1.
    int n_golden_bar = PlayerPrefs.GetInt(nSlot + "_game_golden_bar", -1);
    int n_limit_treasury = PlayerPrefs.GetInt(nSlot + "_game_limit_treasury", -1);
    int n_crystal = PlayerPrefs.GetInt(nSlot + "_game_crystal", -1);
    int n_limit_crystal = PlayerPrefs.GetInt(nSlot + "_game_limit_crystal", -1);
    int n_market_large_value = PlayerPrefs.GetInt(nSlot + "_game_market_large_value", -1);
    int n_market_large_max = PlayerPrefs.GetInt(nSlot + "_game_market_large_max", -1);
    int n_market_large_crystal = PlayerPrefs.GetInt(nSlot + "_game_market_large_crystal", -1);

    // Headers and the large-offer text come from text table 6, entries 0..4; the cost labels below
    // come from table 8, entries 16..19.
    str_market_header_full = txt_base.GetText(6, 0);
    str_market_header_small = txt_base.GetText(6, 1);
    str_market_header_medium = txt_base.GetText(6, 2);
    str_market_header_large = txt_base.GetText(6, 3);
    str_market_text_large = txt_base.GetText(6, 4);
    // The full offer shows the treasury limit as both its value and its limit.
    wnd_int_market_full_value = wnd_int_market_full_limit = n_limit_treasury;

    // заполняем ячейки предметов купить (отладка)
    int n_slot = PlayerPrefs.GetInt("game_slot", 1);
    PlayerPrefs.SetInt(n_slot + "_game_market_small_value", 2000);
    PlayerPrefs.SetInt(n_slot + "_game_market_small_max", 50);
    PlayerPrefs.SetInt(n_slot + "_game_market_small_crystal", 0);
    PlayerPrefs.SetInt(n_slot + "_game_market_medium_value", 8000);
    PlayerPrefs.SetInt(n_slot + "_game_market_medium_max", 100);
    PlayerPrefs.SetInt(n_slot + "_game_market_medium_crystal", 2);
    PlayerPrefs.SetInt(n_slot + "_game_market_large_value", 45000);
    PlayerPrefs.SetInt(n_slot + "_game_market_large_max", 500);
    PlayerPrefs.SetInt(n_slot + "_game_market_large_crystal", 10);

    wnd_int_market_small_value = PlayerPrefs.GetInt(nSlot + "_game_market_small_value", -1);
    wnd_int_market_small_max = PlayerPrefs.GetInt(nSlot + "_game_market_small_max", -1);
    wnd_int_market_small_crystal = PlayerPrefs.GetInt(nSlot + "_game_market_small_crystal", -1);
    wnd_int_market_medium_value = PlayerPrefs.GetInt(nSlot + "_game_market_medium_value", -1);
    wnd_int_market_medium_max = PlayerPrefs.GetInt(nSlot + "_game_market_medium_max", -1);
    wnd_int_market_medium_crystal = PlayerPrefs.GetInt(nSlot + "_game_market_medium_crystal", -1);
    wnd_int_market_large_value = PlayerPrefs.GetInt(nSlot + "_game_market_large_value", -1);
    wnd_int_market_large_max = PlayerPrefs.GetInt(nSlot + "_game_market_large_max", -1);
    wnd_int_market_large_crystal = PlayerPrefs.GetInt(nSlot + "_game_market_large_crystal", -1);
    str_market_val_cost_full = txt_base.GetText(8, 16);
    str_market_val_cost_small = txt_base.GetText(8, 17);
    str_market_val_cost_medium = txt_base.GetText(8, 18);
    str_market_val_cost_large = txt_base.GetText(8, 19);
    // Cleared on open so the buy buttons start enabled. A successful Buy sets it, which blocks
    // further buy taps until SetFlagProcessMarketBuy(false) is called.
    flag_process_market_buy = false;
    // market_buy_script is initialised before any Buy call in the loop.
    market_buy_script.Init();

    // The loop keeps running in the _notify states too, so the window stays laid out. Stage 3,
    // however, accepts Escape and touches only in the three base states.
    while (wndView == "market" || wndView == "market_notify" || wndView == "librarium_market" || wndView == "librarium_market_notify" || wndView == "pause_librarium_market" || wndView == "pause_librarium_market_notify") {
      if (n_smooth_view == 1) {
		    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y + 25f, 20f * f_update_time);
        if (wndRect.y >= wnd_rect_normal_y + 24f) { n_smooth_view = 2; }
      } else if (n_smooth_view == 2) {
		    // Settling back uses factor 10 here, slower than the help window's 20.
		    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_normal_y, 10f * f_update_time);
        if (wndRect.y <= wnd_rect_normal_y + 1f) { n_smooth_view = 3; }
      } else if (n_smooth_view == 3) {
        // Escape or a pending close request starts the slide-out; the closing fade runs only from
        // the plain market view.
        if (Input.GetKeyDown(KeyCode.Escape) || flag_market_off) {
          if (wndView == "market" || wndView == "librarium_market" || wndView == "pause_librarium_market") {
            flag_jogjojuz_sftpvsdft = false;
            n_smooth_view = 4;
            if (wndView == "market" && !flag_fade_routine) { StartCoroutine(fadeRoutine(false, f_update_time)); }
          }
        }
        // Reassigned every frame from the treasury limit read at open.
        wnd_int_market_full_value = wnd_int_market_full_limit = n_limit_treasury; // исправление от сокровищницы
        if (Input.touchCount == 1) { // обработка тачскрина
          if (wndView == "market" || wndView == "librarium_market" || wndView == "pause_librarium_market") {
            touch0 = Input.GetTouch(0);
            if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) {
              flag_perekat_market_ok_full = ClickOnElement(wnd_rect_market_ok_full, Input.mousePosition);
              flag_perekat_market_ok_small = ClickOnElement(wnd_rect_market_ok_small, Input.mousePosition);
              flag_perekat_market_ok_medium = ClickOnElement(wnd_rect_market_ok_medium, Input.mousePosition);
              flag_perekat_market_ok_large = ClickOnElement(wnd_rect_market_ok_large, Input.mousePosition);
              // On iPhone4 and iPhone5 the hover test for the close button uses
              // wnd_rect_close_max; elsewhere it uses wnd_rect_close.
              if (screen_resolution.str_name_device == "iPhone4" || screen_resolution.str_name_device == "iPhone5") {
                flag_perekat_close = ClickOnElement(wnd_rect_close_max, Input.mousePosition);
              } else {
                flag_perekat_close = ClickOnElement(wnd_rect_close, Input.mousePosition);
              }
            } else if (touch0.phase == TouchPhase.Ended) {
              // Releasing the finger clears every hover flag before the hit tests run.
              flag_perekat_close = flag_perekat_market_ok_full = flag_perekat_market_ok_small = flag_perekat_market_ok_medium = flag_perekat_market_ok_large = false; // снимаем с любого контрола
              // Buy taps are ignored while a purchase is in progress. The four checks run in order
              // within the same frame, and once one Buy returns true the later checks are skipped.
              if (!flag_process_market_buy && ClickOnElement(wnd_rect_market_ok_full, Input.mousePosition)) {
                flag_jogjojuz_sftpvsdft = false;
                AudioManager.PlaySound("click");
                // The full offer (Buy(1)) is allowed only while gold bars are below the treasury
                // limit read at open. Otherwise the insufficient-resources window opens, unless
                // flag_not_visible_notify is set.
                if (n_golden_bar < n_limit_treasury) {
                  if (market_buy_script.Buy(1)) { flag_process_market_buy = true; }
                } else if (!flag_not_visible_notify) {
                  StartCoroutine(WndInsufficientResourcesRoutine(str_ir_prefix + "market_full_treasury", flag_game_or_map, f_update_time));
                }
              }
              if (!flag_process_market_buy && ClickOnElement(wnd_rect_market_ok_small, Input.mousePosition)) {
                flag_jogjojuz_sftpvsdft = false;
                AudioManager.PlaySound("click");
                if (market_buy_script.Buy(2)) { flag_process_market_buy = true; }
              }
              if (!flag_process_market_buy && ClickOnElement(wnd_rect_market_ok_medium, Input.mousePosition)) {
                flag_jogjojuz_sftpvsdft = false;
                AudioManager.PlaySound("click");
                if (market_buy_script.Buy(3)) { flag_process_market_buy = true; }
              }
              if (!flag_process_market_buy && ClickOnElement(wnd_rect_market_ok_large, Input.mousePosition)) {
                AudioManager.PlaySound("click");
                if (market_buy_script.Buy(4)) { flag_process_market_buy = true; }
              }
              // A close request from StartStopWndMarket (flag_market_off) is taken with Escape
              // above, without waiting for a release.
              if (ClickOnElement(wnd_rect_market_close, Input.mousePosition) || flag_market_off) {
                flag_jogjojuz_sftpvsdft = false;
                // No click sound plays when the close comes from flag_market_off.
                if (!flag_market_off) { AudioManager.PlaySound("click"); }
                n_smooth_view = 4;
                if (wndView == "market" && !flag_fade_routine) { StartCoroutine(fadeRoutine(false, f_update_time)); }
              }
            }
          }
        }
      } else if (n_smooth_view == 4) {
		    // Slides back up toward the hide position at factor 10.
		    wndRect.y = Mathf.Lerp(wndRect.y, wnd_rect_hide_y, 10f * f_update_time);
        // Within 1 px of hiding, the view goes back to librarium or pause_librarium, or to
        // close_window, which the end of the routine turns into none. The changed view ends the
        // loop after this frame's layout.
        if (wndRect.y <= wnd_rect_hide_y + 1f) {
          if (wndView == "librarium_market") { wndView = "librarium"; }
          else if (wndView == "pause_librarium_market") { wndView = "pause_librarium"; }
          else { wndView = "close_window"; }
          // In game, unless returning to the pause librarium, this undoes the open: it sets audio
          // state 6, shows the market UI and lifts the pause.
          if (!mapMainMenu && wndView != "pause_librarium") { audio_background.SetCurrentState(6, -1); GameControl.VisibleMarketUI(true, f_update_time); MenuPause(false, false);  }
        }
      }


      // coordinate text
      wndCoord(wndRect, out wnd_rect_market_full, 105f, 90f, 35f, true);
      // All rects are recomputed every frame from the current wndRect, so controls and text follow
      // the sliding window. wndCoord is called with either four or five numbers plus a flag.
      wndCoord(wndRect, out wnd_rect_market_header_full, 5f, 10f, 20f, 20f, false);

      // выбираем отображаемую позицию количества покупки относительно центра для small, medium, large
      wnd_rect_market_full_value = new Rect(47f, 105f, 59f, 105f + 4.9f);
      wndCoord(wndRect, out wnd_rect_market_full_value_slash, 9.8f, 55f, 11.8f, 55f + 3.8f, false);
      // The limit position shifts right with the number of digits: 0..9 uses x 49.3, up to 99 uses
      // 50.5, up to 999 uses 51.8, and 1000 and up uses 53. A negative limit, such as the -1
      // default, fails the first test and lands in the up-to-99 case.
      if (wnd_int_market_full_limit >= 0 && wnd_int_market_full_limit < 10) {
        wnd_rect_market_full_limit = new Rect(49.3f, 105f, 61.3f, 105f + 4.9f);
      } else if (wnd_int_market_full_limit < 100) {
        wnd_rect_market_full_limit = new Rect(50.5f, 105f, 62.5f, 105f + 4.9f);
      } else if (wnd_int_market_full_limit < 1000) {
        wnd_rect_market_full_limit = new Rect(51.8f, 105f, 63.8f, 105f + 4.9f);
      } else {
        wnd_rect_market_full_limit = new Rect(53f, 105f, 65f, 105f + 4.9f);
      }

      wndCoord(wndRect, out wnd_rect_market_full_frame_big, 3f, 53.5f, 18f, 60f, false);
      wndCoord(wndRect, out wnd_rect_market_full_gold_bars, 16f, 51.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_full_cost, 6f, 63.5f, 21f, 70f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_full, 10f, 68.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_full_min, 10.5f, 69f, 5f, false);

      //2
      wndCoord(wndRect, out wnd_rect_market_small, 20f, 10f, 35f, false);
      wndCoord(wndRect, out wnd_rect_market_header_small, 30f, 10f, 45f, 20f, false);
      wndCoord(wndRect, out wnd_rect_market_small_value, 18f, 54.6f, 20f, 59f, false);
      wndCoord(wndRect, out wnd_rect_market_small_frame_big, 30f, 53.5f, 45f, 60f, false);
      wndCoord(wndRect, out wnd_rect_market_small_gold_bars, 41f, 51.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_small_cost, 31f, 63.5f, 46f, 70f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_small, 35f, 68.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_small_min, 35.5f, 69f, 5f, false);

      //3
      wndCoord(wndRect, out wnd_rect_market_medium, 45f, 10f, 35f, false);
      wndCoord(wndRect, out wnd_rect_market_header_medium, 55f, 10f, 70f, 20f, false);
      wndCoord(wndRect, out wnd_rect_market_medium_value, 44.2f, 54.6f, 46.2f, 59f, false);
      wndCoord(wndRect, out wnd_rect_market_medium_frame_big, 55f, 53.5f, 70f, 60f, false);
      wndCoord(wndRect, out wnd_rect_market_medium_gold_bars, 66f, 51.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_medium_cost, 56f, 63.5f, 71f, 70f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_medium, 60f, 68.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_medium_min, 60.5f, 69f, 5f, false);

      //4
      wndCoord(wndRect, out wnd_rect_market_large, 70f, 10f, 35f, false);
      wndCoord(wndRect, out wnd_rect_market_header_large, 80f, 10f, 95f, 20f, false);
      wndCoord(wndRect, out wnd_rect_market_text_large, 80f, 53.5f, 95f, 62.5f, false);
      wndCoord(wndRect, out wnd_rect_market_large_cost, 81f, 63.5f, 96f, 70f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_large, 85f, 68.5f, 6f, false);
      wndCoord(wndRect, out wnd_rect_market_ok_large_min, 85.5f, 69f, 5f, false);

      //close
      wndCoord(wndRect, out wnd_rect_market_close, 46f, 90.5f, 8f, false);
      wndCoord(wndRect, out wnd_rect_market_close_min, 46.5f, 91f, 7f, false);

      yield return null;
    }
  }
  // Only close_window is reset to none; views restored to librarium or pause_librarium stay as
  // they are.
  if (wndView == "close_window") { wndView = "none"; }
}

// обработка кликов/касаний по кнопкам
public bool ClickOnElement(Rect element, Vector2 click) {
    // Tests whether a bottom-origin screen point lies inside a top-origin GUI rect. A negative
    // width or height flips the comparison, so rects whose end lies before their start still work,
    // while a zero width or height never matches. Bounds are strict, so a point exactly on an edge
    // misses.
    bool flag_width = false;
    bool flag_height = false;
    if (element.width > 0f) {
      if (click.x > element.x  && click.x < element.x + element.width) { flag_width = true; }
    } else {
      if (click.x < element.x  && click.x > element.x + element.width) { flag_width = true; }
    }
    if (element.height > 0f) {
      // Input positions count y from the bottom, so y is flipped with Screen.height. Example: rect
      // (100, 200, 50, 40), screen height 1080 and point (120, 860). y becomes 220, which is
      // inside 200..240, and x is inside 100..150, so the result is true.
      if (Screen.height - click.y > element.y && Screen.height - click.y < element.y + element.height) { flag_height = true; }
    } else {
      if (Screen.height - click.y < element.y && Screen.height - click.y > element.y + element.height) { flag_height = true; }
    }
    if (flag_width && flag_height) { return true; } else { return false; }
}
}
