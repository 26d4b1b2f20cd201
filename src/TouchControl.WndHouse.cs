/*
 * Runs the building window as a coroutine. It first loads the chosen house's texts, textures,
 * level and stat table from PlayerPrefs keys prefixed by nSlot. It then slides the window down
 * from above the screen while fading in gtFade. Once the window rests, single-touch releases
 * become buy, destroy, upgrade and close actions: these spend or refund crystals, write state back
 * to PlayerPrefs, update map_houses_script and submit achievements through social_network. The
 * loop lasts while wndView stays "houses" or "houses_notify", and on exit wndView becomes "none"
 * and nWndHouse -1.
 */
using UnityEngine;
using System.Collections;

public partial class TouchControl : MonoBehaviour
{
	/// <summary>
	/// nHouse selects the building. Houses 2 to 9 have purchase, levels and stats, and houses 10 to
	/// 15 show only a header, image, description and an OK button. Any other value leaves
	/// flag_house_complete false, so no window opens and the coroutine ends at once after loading
	/// the shared textures and resetting wndView and nWndHouse.
	/// </summary>
	private IEnumerator WndHouseRoutine (int nHouse, float f_update_time = 0.0f)
	{
		// The step is fixed here, so every rate below comes from 0.016: the drop-in factor 20 ×
		// 0.016 = 0.32 and the settle, hide and fade factors 10 × 0.016 = 0.16. The same value is
		// passed on to fadeRoutine and WndInsufficientResourcesRoutine.
		f_update_time = 0.016f;
		// Cleared on every open. Only the 10 to 15 branch sets it again, and it switches the
		// window to the OK-only layout and input handling.
		this.flag_house_super_easy_interface = false;
		// The big-crystal balance is cached for the easy-interface purchase. That purchase
		// decrements this field and writes it back, so repeated taps in one session see the
		// updated count.
		this.n_game_big_crystal = PlayerPrefs.GetInt (nSlot + "_game_big_crystal");
		// Only a matched house branch below sets this, and the open check requires it.
		bool flag_house_complete = false;
		// Houses 2 to 9 read their state from keys of the form nSlot + "_house_" + n + suffix, so
		// for slot 1 and house 4 the build flag key is 1_house_4_button_build.
		if (nHouse >= 2 && nHouse <= 9) {
			// A stored 1 means the house is already built. Any other value, including a missing
			// key read as 0, shows it as not built and leaves the buy action available.
			this.flag_house_build_on = ((PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_button_build")) == 1) ? true : false;
			// The purchase price in crystals is read once per open. It is charged by the normal
			// purchase, refunded by destroy, and decides how many crystal icons (1 to 4) are laid
			// out.
			n_house_crystal = PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_cost_crystal");
			// Only house 7 has a ballast. It is added to the integer part of value 2 in the
			// display, so a value 2 of 40.7 with ballast 15 shows 55.
			n_house_ballast = (nHouse == 7) ? PlayerPrefs.GetInt (nSlot + "_game_tower_price_ballast", 0) : 0;
			// Button captions come from txt_base. The upgrade caption is extended below with the
			// current cost.
			str_house_btn_upgrade_text = this.txt_base.GetText (8, 21, "none");
			str_house_btn_destroy_text = this.txt_base.GetText (8, 22, "none");
			str_house_btn_buy_text = this.txt_base.GetText (8, 23, "none");
			// Easy-interface houses are bought with one big crystal instead of n_house_crystal.
			// They have no level, no stats and no destroy or upgrade action.
			this.flag_house_easy_interface = ((PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_easy_interface", 0)) == 1) ? true : false;
			if (!this.flag_house_easy_interface) {
				// The level runs from 0 to 6 and indexes the seven rows of f_house_value and
				// f_house_score_lgt_cnn_value, so a stored value outside that range would index
				// past the filled rows.
				this.n_house_current_level = PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_current_lvl", 0);
				// The price of the next upgrade is stored per level, so at level 2 the key ends in
				// _cost_2.
				this.n_house_cost = PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_cost_" + n_house_current_level);
				// With a cost of 12, the caption becomes the fetched prefix followed by 12x.
				str_house_btn_upgrade_text += this.n_house_cost;
				str_house_btn_upgrade_text += "x";
				// Levels are stored from 0 but displayed from 1, so stored level 0 shows as 1.
				this.str_house_lvl_up = this.txt_base.GetText (8, 24, "none") + (n_house_current_level + 1);
				// Houses 4 and 5 also get a third stat label (param0). Houses 6 to 9 set two
				// labels, and houses 2 and 3 match none of these branches, so their param labels
				// are not assigned here.
				if (nHouse == 4) {
					this.str_house_param0 = this.txt_base.GetText (8, 38, "none");
					this.str_house_param1 = this.txt_base.GetText (8, 25, "none");
					this.str_house_param2 = this.txt_base.GetText (8, 26, "none");
				} else if (nHouse == 5) {
					this.str_house_param0 = this.txt_base.GetText (8, 38, "none");
					this.str_house_param1 = this.txt_base.GetText (8, 27, "none");
					this.str_house_param2 = this.txt_base.GetText (8, 28, "none");
				} else if (nHouse == 6) {
					this.str_house_param1 = this.txt_base.GetText (8, 29, "none");
					this.str_house_param2 = this.txt_base.GetText (8, 30, "none");
				} else if (nHouse == 7) {
					this.str_house_param1 = this.txt_base.GetText (8, 31, "none");
					this.str_house_param2 = this.txt_base.GetText (8, 32, "none");
				} else if (nHouse == 8) {
					this.str_house_param1 = this.txt_base.GetText (8, 33, "none");
					this.str_house_param2 = this.txt_base.GetText (8, 34, "none");
				} else if (nHouse == 9) {
					this.str_house_param1 = this.txt_base.GetText (8, 35, "none");
					this.str_house_param2 = this.txt_base.GetText (8, 36, "none");
				}
				// Each row is one level and holds four numbers: current value 1, next value 1,
				// current value 2 and next value 2. Neighbouring rows share stored keys, so the
				// next column of one row reappears as a current column further down; row 0 shows
				// value1_1 as next, and row 1 shows it as current.
				this.f_house_value [0, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_0");
				this.f_house_value [0, 1] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_1");
				this.f_house_value [0, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_0");
				this.f_house_value [0, 3] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_1");
				
				this.f_house_value [1, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_1");
				this.f_house_value [1, 1] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_2");
				this.f_house_value [1, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_0");
				this.f_house_value [1, 3] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_1");
				
				this.f_house_value [2, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_1");
				this.f_house_value [2, 1] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_2");
				this.f_house_value [2, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_1");
				this.f_house_value [2, 3] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_2");
				
				this.f_house_value [3, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_2");
				this.f_house_value [3, 1] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_3");
				this.f_house_value [3, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_1");
				this.f_house_value [3, 3] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_2");
				
				this.f_house_value [4, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_2");
				this.f_house_value [4, 1] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_3");
				this.f_house_value [4, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_2");
				this.f_house_value [4, 3] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_3");
				
				this.f_house_value [5, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_3");
				// A literal -1 marks a stat with no further upgrade, and the display code below
				// tests for it and leaves the upgrade text empty. Rows 5 and 6 have no next value
				// 1, and row 6 has no next value 2.
				this.f_house_value [5, 1] = -1.0f;
				this.f_house_value [5, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_2");
				this.f_house_value [5, 3] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_3");
				
				this.f_house_value [6, 0] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value1_3");
				this.f_house_value [6, 1] = -1.0f;
				this.f_house_value [6, 2] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value2_3");
				this.f_house_value [6, 3] = -1.0f;
				// The row for the stored level supplies the shown values; level 3, for example,
				// reads value1_2, value1_3, value2_1 and value2_2.
				float f_v1_old = this.f_house_value [this.n_house_current_level, 0];
				float f_v1_new = this.f_house_value [this.n_house_current_level, 1];
				float f_v2_old = this.f_house_value [this.n_house_current_level, 2];
				float f_v2_new = this.f_house_value [this.n_house_current_level, 3];
				// Writing the current values back keeps the _current_val1 and _current_val2 keys
				// in step with the level being shown.
				PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val1", f_v1_old);
				PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val2", f_v2_old);
				str_house_value1 = f_v1_old.ToString ();
				// The upgrade text carries a sign and the absolute difference: old 10 and new 12
				// give +2, and old 5 and new 3 give -2. Equal values fall to the else branch and
				// show +0.
				if (f_v1_new != -1.0f) {
					if (f_v1_new < f_v1_old) {
						str_house_val_upgrade1 = "-";
						str_house_val_upgrade1 += (f_v1_old - f_v1_new).ToString ();
					} else {
						str_house_val_upgrade1 = "+";
						str_house_val_upgrade1 += (f_v1_new - f_v1_old).ToString ();
					}
				} else {
					this.str_house_val_upgrade1 = string.Empty;
				}
				// Value 2 is truncated to int before the ballast is added, unlike value 1, which
				// keeps its float formatting.
				str_house_value2 = ((int)f_v2_old + this.n_house_ballast).ToString ();
				// This uses the same sign rule as value 1, applied to the untruncated floats and
				// without the ballast, so the difference can show a fraction even though the value
				// itself is shown as an integer.
				if (f_v2_new != -1.0f) {
					if (f_v2_new < f_v2_old) {
						str_house_val_upgrade2 = "-";
						str_house_val_upgrade2 += (f_v2_old - f_v2_new).ToString ();
					} else {
						str_house_val_upgrade2 = "+";
						str_house_val_upgrade2 += (f_v2_new - f_v2_old).ToString ();
					}
				} else {
					this.str_house_val_upgrade2 = string.Empty;
				}
				// Houses 4 and 5 keep a separate seven-entry series, value0_0 to value0_6, indexed
				// directly by level rather than through the paired rows above.
				if (nHouse == 4 || nHouse == 5) {
					for (int i = 0; i <= 6; i++) {
						this.f_house_score_lgt_cnn_value [i] = PlayerPrefs.GetFloat (nSlot + "_house_" + nHouse + "_value0_" + i);
					}
					// The current entry is shown and written back to _current_val0, just like the
					// other stats.
					this.str_house_value0 = this.f_house_score_lgt_cnn_value [n_house_current_level].ToString ();
					PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val0", this.f_house_score_lgt_cnn_value [n_house_current_level]);
					// At level 6 there is no next entry, so the upgrade text is blank. Otherwise
					// the step is truncated to int, so 100 to 150.5 gives +50.
					if (n_house_current_level == 6) {
						this.str_house_val_upgrade0 = string.Empty;
					} else {
						int n_score_upgrade = (int)(this.f_house_score_lgt_cnn_value [n_house_current_level + 1] - this.f_house_score_lgt_cnn_value [n_house_current_level]);
						this.str_house_val_upgrade0 = "+";
						this.str_house_val_upgrade0 += n_score_upgrade.ToString ();
					}
					
				}
			} else {
				// The easy interface shows no level or stats, so these are zeroed or blanked. An
				// n_house_cost of 0 is never charged, because upgrade requires the easy flag to be
				// off.
				this.n_house_current_level = 0;
				this.n_house_cost = 0;
				this.str_house_lvl_up = string.Empty;
				this.str_house_param1 = string.Empty;
				this.str_house_param2 = string.Empty;
				this.str_house_value1 = string.Empty;
				this.str_house_value2 = string.Empty;
				this.str_house_val_upgrade1 = string.Empty;
				this.str_house_val_upgrade2 = string.Empty;
			}
			// Each house 2 to 9 loads both an off and an on image and description, with its own
			// header text.
			if (nHouse == 2) {
				this.str_house_header = this.txt_base.GetText (3, 0, "none");
				// Textures load from Resources by path. Resources.Load returns null for a missing
				// asset, and the cast then stores null.
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/factory", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/factory_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 1, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 2, "none");
				flag_house_complete = true;
			} else if (nHouse == 3) {
				this.str_house_header = this.txt_base.GetText (3, 3, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/magick", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/magick_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 4, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 5, "none");
				flag_house_complete = true;
			} else if (nHouse == 4) {
				this.str_house_header = this.txt_base.GetText (3, 6, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/artillery", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/artillery_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 7, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 8, "none");
				flag_house_complete = true;
			} else if (nHouse == 5) {
				this.str_house_header = this.txt_base.GetText (3, 9, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/lightning", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/lightning_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 10, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 11, "none");
				flag_house_complete = true;
			} else if (nHouse == 6) {
				this.str_house_header = this.txt_base.GetText (3, 12, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/mines", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/mines_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 13, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 14, "none");
				flag_house_complete = true;
			} else if (nHouse == 7) {
				this.str_house_header = this.txt_base.GetText (3, 18, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/trade", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/trade_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 19, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 20, "none");
				flag_house_complete = true;
			} else if (nHouse == 8) {
				this.str_house_header = this.txt_base.GetText (3, 15, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/spy", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/spy_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 16, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 17, "none");
				flag_house_complete = true;
			} else if (nHouse == 9) {
				this.str_house_header = this.txt_base.GetText (3, 21, "none");
				this.wnd_txtr_house_img_off = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/time", typeof(Texture2D));
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/time_build", typeof(Texture2D));
				this.str_house_description_off = this.txt_base.GetText (3, 22, "none");
				this.str_house_description_on = this.txt_base.GetText (3, 23, "none");
				flag_house_complete = true;
			}
		} else if (nHouse >= 10 && nHouse <= 15) {
			// Houses 10 to 15 are always treated as built and use the OK-only interface, so only
			// the on image and description are loaded. The off fields keep whatever values they
			// had.
			this.flag_house_super_easy_interface = true;
			this.flag_house_build_on = true;
			if (nHouse == 10) {
				// Each house 10 to 15 has its own header and description entries and one built
				// image.
				this.str_house_header = this.txt_base.GetText (3, 24, "none");
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/depot_build", typeof(Texture2D));
				this.str_house_description_on = this.txt_base.GetText (3, 25, "none");
				flag_house_complete = true;
			} else if (nHouse == 11) {
				this.str_house_header = this.txt_base.GetText (3, 26, "none");
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/chest_build", typeof(Texture2D));
				this.str_house_description_on = this.txt_base.GetText (3, 27, "none");
				flag_house_complete = true;
			} else if (nHouse == 12) {
				this.str_house_header = this.txt_base.GetText (3, 28, "none");
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/altar_build", typeof(Texture2D));
				this.str_house_description_on = this.txt_base.GetText (3, 29, "none");
				flag_house_complete = true;
			} else if (nHouse == 13) {
				this.str_house_header = this.txt_base.GetText (3, 30, "none");
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/pvo_build", typeof(Texture2D));
				this.str_house_description_on = this.txt_base.GetText (3, 31, "none");
				flag_house_complete = true;
			} else if (nHouse == 14) {
				this.str_house_header = this.txt_base.GetText (3, 34, "none");
				// House 14 loads the same image as house 11 but uses its own text entries.
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/chest_build", typeof(Texture2D));
				this.str_house_description_on = this.txt_base.GetText (3, 35, "none");
				flag_house_complete = true;
			} else if (nHouse == 15) {
				this.str_house_header = this.txt_base.GetText (3, 32, "none");
				this.wnd_txtr_house_img_on = (Texture2D)Resources.Load ("buildings_gui/buildings_icons/ice_build", typeof(Texture2D));
				this.str_house_description_on = this.txt_base.GetText (3, 33, "none");
				flag_house_complete = true;
			}
		}
		// These shared window textures load on every call, before the open check, so they are set
		// even when the window does not open.
		wnd_txtr_fon = (Texture2D)Resources.Load ("buildings_gui/build_screen", typeof(Texture2D));
		wnd_txtr_close = (Texture2D)Resources.Load ("main_gui/button_cross", typeof(Texture2D));
		wnd_txtr_house_btn_long = (Texture2D)Resources.Load ("main_gui/button_main_long", typeof(Texture2D));
		wnd_txtr_house_btn_short = (Texture2D)Resources.Load ("main_gui/button_main", typeof(Texture2D));
		wnd_txtr_house_btn_ok = (Texture2D)Resources.Load ("main_gui/button_ok", typeof(Texture2D));
        // Margins are fractions of the screen: 20% on each side and 15% from the top. The window
        // keeps a 4:3 aspect, so its height follows its width.
        float f_wnd_margin_width = 0.2f;
        float f_wnd_margin_top = 0.15f;
        Vector2 v2_aspect = new Vector2(4, 3);
        // The window opens only for a recognised house, while mapMainMenu is set and when
        // TestWndRes accepts "houses". Otherwise control goes straight to the reset at the end.
        if (nHouse != -1 && flag_house_complete && this.mapMainMenu && TestWndRes("houses")) {
            // iPadA, iPad/2 and iPhone4 keep the defaults, and iPhone5 lifts the window to a 5%
            // top margin.
            if (this.screen_resolution.str_name_device == "iPadA") {
            } else if (this.screen_resolution.str_name_device == "iPad/2") {
            } else if (this.screen_resolution.str_name_device == "iPhone5") {
                f_wnd_margin_top -= 0.1f;
            } else if (this.screen_resolution.str_name_device == "iPhone4") {
            } else {
                // Other devices widen the side margin by 0.01 for each tenth of device_resolution
                // from 1.1 up to 1.9999, so 1.45 gives 0.24. Values outside these bands keep 0.2.
                if (this.screen_resolution.device_resolution >= 1.1f && this.screen_resolution.device_resolution <= 1.1999f) {
                    f_wnd_margin_width += 0.01f;
                } else if (this.screen_resolution.device_resolution >= 1.2f && this.screen_resolution.device_resolution <= 1.2999f) {
                    f_wnd_margin_width += 0.02f;
                } else if (this.screen_resolution.device_resolution >= 1.3f && this.screen_resolution.device_resolution <= 1.3999f) {
                    f_wnd_margin_width += 0.03f;
                } else if (this.screen_resolution.device_resolution >= 1.4f && this.screen_resolution.device_resolution <= 1.4999f) {
                    f_wnd_margin_width += 0.04f;
                } else if (this.screen_resolution.device_resolution >= 1.5f && this.screen_resolution.device_resolution <= 1.5999f) {
                    f_wnd_margin_width += 0.05f;
                } else if (this.screen_resolution.device_resolution >= 1.6f && this.screen_resolution.device_resolution <= 1.6999f) {
                    f_wnd_margin_width += 0.06f;
                } else if (this.screen_resolution.device_resolution >= 1.7f && this.screen_resolution.device_resolution <= 1.7999f) {
                    f_wnd_margin_width += 0.07f;
                } else if (this.screen_resolution.device_resolution >= 1.8f && this.screen_resolution.device_resolution <= 1.8999f) {
                    f_wnd_margin_width += 0.08f;
                } else if (this.screen_resolution.device_resolution >= 1.9f && this.screen_resolution.device_resolution <= 1.9999f) {
                    f_wnd_margin_width += 0.09f;
                }
            }
            // Worked example for a 1000 by 800 screen with margin 0.24: x runs from 240 to 760,
            // giving width 520 and height 520 / (4/3) = 390. The start y of 0.15 × 800 - 800 =
            // -680 puts the window one screen height above its resting y of 120.
            float f_x_start = Screen.width * f_wnd_margin_width;
            float f_x_end = Screen.width - Screen.width * f_wnd_margin_width;
            float f_y = Screen.height * f_wnd_margin_top - Screen.height;
            float f_width = f_x_end - f_x_start;
            float f_height = f_width / (v2_aspect.x / v2_aspect.y);
            this.wndRect = new Rect (f_x_start, f_y, f_width, f_height);
            // n_smooth_view is the window state. States 1 to 3 slide in towards a point 50 pixels
            // past the rest position, 4 settles back, 5 rests and takes input, and 6 slides out.
            int n_smooth_view = 1;
            float f_new_wnd_y = 0.0f;
            // The rest position sits at the top margin, and the hidden position is exactly one
            // screen height above it. The window starts at the hidden position.
            float wnd_rect_normal_y = Screen.height * f_wnd_margin_top;
            float wnd_rect_hide_y = Screen.height * f_wnd_margin_top - Screen.height;
            // The overlay is enabled at alpha 0 and faded in towards 0.28 during the slide.
            this.gtFade.enabled = true;
            Color textureColor = this.gtFade.color;
            float f_current_fade = 0.0f;
            float f_fade_end = 0.28f;
            float f_time_fade = 10.0f * f_update_time;
            textureColor.a = 0.0f;
            this.gtFade.color = textureColor;
            wndView = "houses";
            // The body runs once per frame because of the yield at its end. The loop stops as soon
            // as wndView holds neither value, which state 6 causes by setting close_window.
            while (wndView == "houses" || wndView == "houses_notify") {
                if (n_smooth_view == 1) {
                    // Each frame moves 32% of the remaining distance towards rest + 50. If that
                    // step would exceed 300 pixels, the window stays put this frame and state 2
                    // takes over.
                    f_new_wnd_y = Mathf.Lerp (this.wndRect.y, wnd_rect_normal_y + 50.0f, 20.0f * f_update_time);
                    if (this.wndRect.y - f_new_wnd_y < -300.0f) {
                        n_smooth_view = 2;
                    } else {
                        this.wndRect.y = f_new_wnd_y;
                        // Getting within one pixel of rest + 50 (49 or more pixels past rest)
                        // hands over to the settle state.
                        if (this.wndRect.y >= wnd_rect_normal_y + 49.0f) {
                            n_smooth_view = 4;
                        }
                    }
                    // Alpha moves 16% of the way to 0.28 each frame and stops once within 0.01 of
                    // it; from 0, the first step gives 0.0448.
                    if (f_current_fade + 0.01f < f_fade_end) {
                        f_current_fade = Mathf.Lerp (f_current_fade, f_fade_end, f_time_fade);
                        textureColor.a = f_current_fade;
                        this.gtFade.color = textureColor;
                    }
                } else if (n_smooth_view == 2) {
                    // State 2 repeats the step with a 600 pixel limit. A step still larger moves
                    // to state 3 without moving this frame, so a long drop is held back for at
                    // most two frames.
                    f_new_wnd_y = Mathf.Lerp (this.wndRect.y, wnd_rect_normal_y + 50.0f, 20.0f * f_update_time);
                    if (this.wndRect.y - f_new_wnd_y < -600.0f) {
                        n_smooth_view = 3;
                    } else {
                        this.wndRect.y = f_new_wnd_y;
                        if (this.wndRect.y >= wnd_rect_normal_y + 49.0f) {
                            n_smooth_view = 4;
                        }
                    }
                    if (f_current_fade + 0.01f < f_fade_end) {
                        f_current_fade = Mathf.Lerp (f_current_fade, f_fade_end, f_time_fade);
                        textureColor.a = f_current_fade;
                        this.gtFade.color = textureColor;
                    }
                } else if (n_smooth_view == 3) {
                    // State 3 moves without any step limit until it is within one pixel of rest +
                    // 50.
                    this.wndRect.y = Mathf.Lerp (this.wndRect.y, wnd_rect_normal_y + 50.0f, 20.0f * f_update_time);
                    if (this.wndRect.y >= wnd_rect_normal_y + 49.0f) {
                        n_smooth_view = 4;
                    }
                    if (f_current_fade + 0.01f < f_fade_end) {
                        f_current_fade = Mathf.Lerp (f_current_fade, f_fade_end, f_time_fade);
                        textureColor.a = f_current_fade;
                        this.gtFade.color = textureColor;
                    }
                } else if (n_smooth_view == 4) {
                    // The settle state moves 16% of the remaining way back to the rest position,
                    // and the window rests once it is within one pixel of it.
                    this.wndRect.y = Mathf.Lerp (this.wndRect.y, wnd_rect_normal_y, 10.0f * f_update_time);
                    if (this.wndRect.y <= wnd_rect_normal_y + 1.0f) {
                        n_smooth_view = 5;
                    }
                    if (f_current_fade + 0.01f < f_fade_end) {
                        f_current_fade = Mathf.Lerp (f_current_fade, f_fade_end, f_time_fade);
                        textureColor.a = f_current_fade;
                        this.gtFade.color = textureColor;
                    }
                } else if (n_smooth_view == 5) {
                    // Escape closes only while wndView is "houses", so input is ignored while it
                    // is "houses_notify". fadeRoutine is started only when flag_fade_routine is
                    // not already set.
                    if (Input.GetKeyDown (KeyCode.Escape) && wndView == "houses") {
                        n_smooth_view = 6;
                        if (!this.flag_fade_routine) {
                            StartCoroutine (this.fadeRoutine (false, f_update_time));
                        }
                    }
                    // While resting, alpha is pinned to 0.27, whatever value the fade reached.
                    textureColor.a = f_fade_end - 0.01f;
                    this.gtFade.color = textureColor;
                    // Only single-touch input is handled. Began and Moved only set the
                    // flag_perekat_ highlight flags for the buttons under the finger, and actions
                    // happen on Ended. Hit tests use Input.mousePosition rather than
                    // touch0.position.
                    if (Input.touchCount == 1 && wndView == "houses") {
                        touch0 = Input.GetTouch (0);
                        if (touch0.phase == TouchPhase.Began || touch0.phase == TouchPhase.Moved) {
                            // iPhone4 and iPhone5 test the larger wnd_rect_close_max area for the
                            // close button.
                            if (this.screen_resolution.str_name_device == "iPhone4" || this.screen_resolution.str_name_device == "iPhone5") {
                                this.flag_perekat_close = this.ClickOnElement (this.wnd_rect_close_max, Input.mousePosition);
                            } else {
                                this.flag_perekat_close = this.ClickOnElement (this.wnd_rect_close, Input.mousePosition);
                            }
                            // The OK-only layout tracks just the OK button. The normal layout
                            // tracks buy, upgrade and destroy, with flag_perekat_upgrade and
                            // flag_perekat_upgrade_crystal both tested against the upgrade
                            // rectangle.
                            if (this.flag_house_super_easy_interface) {
                                this.flag_perekat_start = this.ClickOnElement (this.wnd_rect_house_btn_ok, Input.mousePosition);
                            } else {
                                this.flag_perekat_start = this.ClickOnElement (this.wnd_rect_house_btn_buy, Input.mousePosition);
                                this.flag_perekat_upgrade = this.ClickOnElement (this.wnd_rect_house_btn_upgrade, Input.mousePosition);
                                this.flag_perekat_upgrade_crystal = this.ClickOnElement (this.wnd_rect_house_btn_upgrade, Input.mousePosition);
                                this.flag_perekat_destroy = this.ClickOnElement (this.wnd_rect_house_btn_destroy, Input.mousePosition);
                            }
                        } else if (touch0.phase == TouchPhase.Ended) {
                            // All highlight flags are cleared on release before any action, so a
                            // button shows as pressed only while a finger is on it.
                            this.flag_perekat_close = this.flag_perekat_start = this.flag_perekat_upgrade = this.flag_perekat_upgrade_crystal = this.flag_perekat_destroy = false;
                            // Buy applies only to houses 2 to 9 that are not yet built. The
                            // crystal balance is read fresh from PlayerPrefs on each tap.
                            if (!this.flag_house_super_easy_interface && !flag_house_build_on && this.ClickOnElement (this.wnd_rect_house_btn_buy, Input.mousePosition)) {
                                AudioManager.PlaySound ("click");
                                int n_game_crystal = PlayerPrefs.GetInt (nSlot + "_game_crystal");
                                if (!this.flag_house_easy_interface) {
                                    // The normal purchase needs at least n_house_crystal crystals;
                                    // with 7 crystals and a price of 3, the balance becomes 4. The
                                    // map house is then set with a fourth argument of 3.
                                    if (n_game_crystal >= n_house_crystal) {
                                        n_game_crystal -= n_house_crystal;
                                        // The balance and the built flag are stored before the
                                        // count below, so that count already includes this house.
                                        PlayerPrefs.SetInt (nSlot + "_game_crystal", n_game_crystal);
                                        this.flag_house_build_on = true;
                                        PlayerPrefs.SetInt (nSlot + "_house_" + nHouse + "_button_build", 1);
                                        this.map_houses_script.SetHouseState (nHouse, true, true, 3);
                                        int n_counter_house_build = 0;
                                        // The crystal path counts built flags for house keys 2
                                        // through 9.
                                        for (int i = 2; i <= 9; i++) {
                                            int n_button_build = PlayerPrefs.GetInt (nSlot + "_house_" + i + "_button_build", 0);
                                            n_counter_house_build += (n_button_build == 1) ? 1 : 0;
                                        }
                                        // достижение возведение первого дом
                                        if (!this.social_network.GetFlagAchivmentID (30)) {
                                            this.social_network.SubmitAchievement (30, -1.0f);
                                            this.social_network.SetFlagAchivmentID (30, true);
                                        }
                                        // Achievement 31 needs both houses 4 and 5 built and is
                                        // checked only when one of them is being bought. This
                                        // check appears only on the crystal purchase path.
                                        if (!this.social_network.GetFlagAchivmentID (31)) {
                                            if (nHouse == 4 || nHouse == 5) {
                                                if ((PlayerPrefs.GetInt (nSlot + "_house_" + 4 + "_button_build", 0) == 1) && (PlayerPrefs.GetInt (nSlot + "_house_" + 5 + "_button_build", 0) == 1)) {
                                                    this.social_network.SubmitAchievement (31, -1.0f);
                                                    this.social_network.SetFlagAchivmentID (31, true);
                                                }
                                            }
                                        }
                                        // Достижение возведения трех домиков
                                        if (!this.social_network.GetFlagAchivmentID (32) && n_counter_house_build == 3) {
                                            this.social_network.SubmitAchievement (32, -1.0f);
                                            this.social_network.SetFlagAchivmentID (32, true);
                                        }
                                        // Достижение возведения всех домиков
                                        if (!this.social_network.GetFlagAchivmentID (33) && n_counter_house_build == 8) {
                                            this.social_network.SubmitAchievement (33, -1.0f);
                                            this.social_network.SetFlagAchivmentID (33, true);
                                        }
                                    } else if (!this.flag_not_visible_notify) {
										this.StartCoroutine (this.WndInsufficientResourcesRoutine ("IR_map_crystal", false, f_update_time));
                                    }
                                } else {
                                    // The easy purchase costs one big crystal. With 0 or fewer, it
                                    // shows the big-crystal notice instead; a successful buy
                                    // decrements the cached count and persists it.
                                    if (this.n_game_big_crystal <= 0) {
                                        if (!this.flag_not_visible_notify) {
											this.StartCoroutine (this.WndInsufficientResourcesRoutine ("IR_map_big_crystal", false, f_update_time));
                                        }
                                    } else {
                                        this.n_game_big_crystal--;
                                        PlayerPrefs.SetInt (nSlot + "_game_big_crystal", this.n_game_big_crystal);
                                        this.flag_house_build_on = true;
                                        // As on the other path, the built flag is stored before
                                        // counting, and achievements 30, 32 and 33 follow. Their
                                        // tests are exact matches on the count, so 3 fires only
                                        // when the total reaches exactly three.
                                        PlayerPrefs.SetInt (nSlot + "_house_" + nHouse + "_button_build", 1);
                                        int n_counter_house_build = 0;
                                        for (int i = 2; i <= 9; i++) {
                                            int n_button_build = PlayerPrefs.GetInt (nSlot + "_house_" + i + "_button_build", 0);
                                            n_counter_house_build += (n_button_build == 1) ? 1 : 0;
                                        }
                                        // достижение возведение первого дом
                                        if (!this.social_network.GetFlagAchivmentID (30)) {
                                            this.social_network.SubmitAchievement (30, -1.0f);
                                            this.social_network.SetFlagAchivmentID (30, true);
                                        }
                                        // Достижение возведения трех домиков
                                        if (!this.social_network.GetFlagAchivmentID (32) && n_counter_house_build == 3) {
                                            this.social_network.SubmitAchievement (32, -1.0f);
                                            this.social_network.SetFlagAchivmentID (32, true);
                                        }
                                        // Достижение возведения всех домиков
                                        if (!this.social_network.GetFlagAchivmentID (33) && n_counter_house_build == 8) {
                                            this.social_network.SubmitAchievement (33, -1.0f);
                                            this.social_network.SetFlagAchivmentID (33, true);
                                        }
                                        // Achievement 34 advances a counter on each easy purchase
                                        // of house 2 or 3. It is flagged once the stored counter
                                        // reaches 2.
                                        if(!this.social_network.GetFlagAchivmentID(34))
										{
											if(nHouse == 2 || nHouse == 3)
											{
												int n_progress = this.social_network.IncCounterAchivmentID(34);
												this.social_network.SubmitAchievement(34, n_progress);
												if(this.social_network.GetCounterAchivmentID(34) == 2)
												{
													this.social_network.SetFlagAchivmentID(34, true);
												}
											}
										}
                                        // Easy purchases set the map house with a fourth argument
                                        // of 0, not the 3 used on the crystal path.
                                        this.map_houses_script.SetHouseState (nHouse, true, true, 0);
                                        // Houses 2 and 3 raise _game_limit_treasury by 600 and
                                        // then report the new total as progress for achievements
                                        // 36, 37 and 38, flagging each at 1000, 2000 or 3000. A
                                        // stored limit of 800 becomes 1400 and flags only 36. A
                                        // missing key is read as -1, so the first raise stores
                                        // 599.
                                        if (nHouse == 2) {
                                            int n_limit_treasury = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury", -1);
                                            PlayerPrefs.SetInt (nSlot + "_game_limit_treasury", n_limit_treasury += 600);
                                            if (!this.social_network.GetFlagAchivmentID (36)) {
                                                int n_progress = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury");
                                                social_network.SetCounterAchivmentID (36, n_progress);
                                                this.social_network.SubmitAchievement (36, n_progress);
                                                if (this.social_network.GetCounterAchivmentID (36) >= 1000) {
                                                    this.social_network.SetFlagAchivmentID (36, true);
                                                }
                                            }
                                            if (!this.social_network.GetFlagAchivmentID (37)) {
                                                int n_progress = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury");
                                                social_network.SetCounterAchivmentID (37, n_progress);
                                                this.social_network.SubmitAchievement (37, n_progress);
                                                if (this.social_network.GetCounterAchivmentID (37) >= 2000) {
                                                    this.social_network.SetFlagAchivmentID (37, true);
                                                }
                                            }
                                            if (!this.social_network.GetFlagAchivmentID (38)) {
                                                int n_progress = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury");
                                                social_network.SetCounterAchivmentID (38, n_progress);
                                                this.social_network.SubmitAchievement (38, n_progress);
                                                if (this.social_network.GetCounterAchivmentID (38) >= 3000) {
                                                    this.social_network.SetFlagAchivmentID (38, true);
                                                }
                                            }
                                            // House 2 writes 0 to twelve _tower_open_ keys: 25 to
                                            // 30 and 37 to 42.
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_25", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_26", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_27", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_28", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_29", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_30", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_37", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_38", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_39", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_40", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_41", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_42", 0);
                                        } else if (nHouse == 3) {
                                            // House 3 applies the same treasury raise and
                                            // achievement checks as house 2; only the tower keys
                                            // it resets differ.
                                            int n_limit_treasury = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury", -1);
                                            PlayerPrefs.SetInt (nSlot + "_game_limit_treasury", n_limit_treasury += 600);
                                            if (!this.social_network.GetFlagAchivmentID (36)) {
                                                int n_progress = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury");
                                                social_network.SetCounterAchivmentID (36, n_progress);
                                                this.social_network.SubmitAchievement (36, n_progress);
                                                if (this.social_network.GetCounterAchivmentID (36) >= 1000) {
                                                    this.social_network.SetFlagAchivmentID (36, true);
                                                }
                                            }
                                            if (!this.social_network.GetFlagAchivmentID (37)) {
                                                int n_progress = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury");
                                                social_network.SetCounterAchivmentID (37, n_progress);
                                                this.social_network.SubmitAchievement (37, n_progress);
                                                if (this.social_network.GetCounterAchivmentID (37) >= 2000) {
                                                    this.social_network.SetFlagAchivmentID (37, true);
                                                }
                                            }
                                            if (!this.social_network.GetFlagAchivmentID (38)) {
                                                int n_progress = PlayerPrefs.GetInt (nSlot + "_game_limit_treasury");
                                                social_network.SetCounterAchivmentID (38, n_progress);
                                                this.social_network.SubmitAchievement (38, n_progress);
                                                if (this.social_network.GetCounterAchivmentID (38) >= 3000) {
                                                    this.social_network.SetFlagAchivmentID (38, true);
                                                }
                                            }
                                            // House 3 writes 0 to _tower_open_ keys 19 to 24 and
                                            // 31 to 36.
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_19", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_20", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_21", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_22", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_23", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_24", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_31", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_32", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_33", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_34", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_35", 0);
                                            PlayerPrefs.SetInt (nSlot + "_tower_open_36", 0);
                                        }
                                    }
                                }
                            }
                            // Destroy is available only for built houses with the normal
                            // interface. It refunds the purchase price plus every upgrade paid so
                            // far: at level 2, with a price of 3 and costs of 5 and 8 for levels 0
                            // and 1, the balance rises by 16.
                            if (!this.flag_house_super_easy_interface && flag_house_build_on && !this.flag_house_easy_interface && this.ClickOnElement (this.wnd_rect_house_btn_destroy, Input.mousePosition)) {
                                AudioManager.PlaySound ("click");
                                int n_game_crystal = PlayerPrefs.GetInt (nSlot + "_game_crystal");
                                n_game_crystal += n_house_crystal;
                                // The loop sums _cost_0 up to _cost_ of the level below the
                                // current one, so at level 0 only the purchase price is returned.
                                for (int i = 0; i < n_house_current_level; i++) {
                                    n_game_crystal += PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_cost_" + i);
                                }
                                // After the refund, the built flag is cleared in both the field
                                // and PlayerPrefs, and the map house is reset.
                                PlayerPrefs.SetInt (nSlot + "_game_crystal", n_game_crystal);
                                this.flag_house_build_on = false;
                                PlayerPrefs.SetInt (nSlot + "_house_" + nHouse + "_button_build", 0);
                                this.map_houses_script.ResetHouseState (nHouse);
                                if (!this.flag_house_easy_interface) {
                                    // The level goes back to 0, and the captions, labels and stats
                                    // are rebuilt from row 0 of f_house_value, which was filled
                                    // when the window opened.
                                    this.n_house_current_level = 0;
                                    PlayerPrefs.SetInt (nSlot + "_house_" + nHouse + "_current_lvl", n_house_current_level);
                                    // The next price is again _cost_0, and the level label shows
                                    // 1.
                                    this.n_house_cost = PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_cost_" + n_house_current_level);
                                    this.str_house_btn_upgrade_text = this.txt_base.GetText (8, 21, "none");
                                    this.str_house_btn_upgrade_text += this.n_house_cost;
                                    this.str_house_btn_upgrade_text += "x";
                                    this.str_house_lvl_up = this.txt_base.GetText (8, 24, "none") + "1";
                                    if (nHouse == 4) {
                                        this.str_house_param0 = this.txt_base.GetText (8, 38, "none");
                                        this.str_house_param1 = this.txt_base.GetText (8, 25, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 26, "none");
                                    } else if (nHouse == 5) {
                                        this.str_house_param0 = this.txt_base.GetText (8, 38, "none");
                                        this.str_house_param1 = this.txt_base.GetText (8, 27, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 28, "none");
                                    } else if (nHouse == 6) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 29, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 30, "none");
                                    } else if (nHouse == 7) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 31, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 32, "none");
                                    } else if (nHouse == 8) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 33, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 34, "none");
                                    } else if (nHouse == 9) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 35, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 36, "none");
                                    }
                                    // Row 0 holds no -1 marker, so unlike the other rebuilds this
                                    // one has no empty-text case.
                                    float f_v1_old = this.f_house_value [0, 0];
                                    float f_v1_new = this.f_house_value [0, 1];
                                    float f_v2_old = this.f_house_value [0, 2];
                                    float f_v2_new = this.f_house_value [0, 3];
                                    PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val1", f_v1_old);
                                    PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val2", f_v2_old);
                                    this.str_house_value1 = f_v1_old.ToString ();
                                    if (f_v1_new < f_v1_old) {
                                        this.str_house_val_upgrade1 = "-";
                                        this.str_house_val_upgrade1 += (f_v1_old - f_v1_new).ToString ();
                                    } else {
                                        this.str_house_val_upgrade1 = "+";
                                        this.str_house_val_upgrade1 += (f_v1_new - f_v1_old).ToString ();
                                    }
                                    // Value 2 uses the same truncation and ballast as at open.
                                    this.str_house_value2 = ((int)f_v2_old + this.n_house_ballast).ToString ();
                                    if (f_v2_new < f_v2_old) {
                                        this.str_house_val_upgrade2 = "-";
                                        this.str_house_val_upgrade2 += (f_v2_old - f_v2_new).ToString ();
                                    } else {
                                        this.str_house_val_upgrade2 = "+";
                                        this.str_house_val_upgrade2 += (f_v2_new - f_v2_old).ToString ();
                                    }
                                    // For houses 4 and 5, the level-0 entry and its step to level
                                    // 1 are shown from the series read at open.
                                    if (nHouse == 4 || nHouse == 5) {
                                        this.str_house_value0 = this.f_house_score_lgt_cnn_value [0].ToString ();
                                        PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val0", this.f_house_score_lgt_cnn_value [0]);
                                        int n_score_upgrade = (int)(this.f_house_score_lgt_cnn_value [1] - this.f_house_score_lgt_cnn_value [0]);
                                        this.str_house_val_upgrade0 = "+";
                                        this.str_house_val_upgrade0 += n_score_upgrade.ToString ();
                                    }
                                }
                            }
                            // Upgrade needs a built house, the normal interface and a level below
                            // 6, so a tap at level 6 does nothing. The price is n_house_cost, the
                            // cost for the current level.
                            if (!this.flag_house_super_easy_interface && flag_house_build_on && !this.flag_house_easy_interface && n_house_current_level < 6 && this.ClickOnElement (this.wnd_rect_house_btn_upgrade, Input.mousePosition)) {
                                AudioManager.PlaySound ("click");
                                int n_game_crystal = PlayerPrefs.GetInt (nSlot + "_game_crystal");
                                // A short balance shows the crystal notice and changes nothing.
                                if (n_game_crystal < n_house_cost) {
                                    if (!this.flag_not_visible_notify) {
										this.StartCoroutine (this.WndInsufficientResourcesRoutine ("IR_map_crystal", false, f_update_time));
                                    }
                                } else {
                                    // Paying raises the level by one and stores it, and reaching 6
                                    // flags achievement 35. The map house gets a fourth argument
                                    // of 3 plus the new level, so level 2 passes 5.
                                    n_game_crystal -= n_house_cost;
                                    PlayerPrefs.SetInt (nSlot + "_game_crystal", n_game_crystal);
                                    n_house_current_level++;
                                    PlayerPrefs.SetInt (nSlot + "_house_" + nHouse + "_current_lvl", n_house_current_level);
                                    if (!this.social_network.GetFlagAchivmentID (35)) {
                                        if (n_house_current_level == 6) {
                                            this.social_network.SubmitAchievement (35, -1.0f);
                                            this.social_network.SetFlagAchivmentID (35, true);
                                        }
                                    }    
                                    this.map_houses_script.SetHouseState (nHouse, true, true, 3 + n_house_current_level);
                                    // The next price is read for the new level. At level 6 it is
                                    // still read and shown in the caption, but the level test
                                    // above then blocks further upgrades.
                                    this.n_house_cost = PlayerPrefs.GetInt (nSlot + "_house_" + nHouse + "_cost_" + n_house_current_level);
                                    this.str_house_btn_upgrade_text = this.txt_base.GetText (8, 21, "none");
                                    this.str_house_btn_upgrade_text += this.n_house_cost;
                                    this.str_house_btn_upgrade_text += "x";
                                    this.str_house_lvl_up = this.txt_base.GetText (8, 24, "none") + (n_house_current_level + 1);
                                    // This branch reassigns only param1 and param2, so houses 4
                                    // and 5 keep the param0 label set at open or destroy.
                                    if (nHouse == 4) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 25, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 26, "none");
                                    } else if (nHouse == 5) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 27, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 28, "none");
                                    } else if (nHouse == 6) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 29, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 30, "none");
                                    } else if (nHouse == 7) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 31, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 32, "none");
                                    } else if (nHouse == 8) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 33, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 34, "none");
                                    } else if (nHouse == 9) {
                                        this.str_house_param1 = this.txt_base.GetText (8, 35, "none");
                                        this.str_house_param2 = this.txt_base.GetText (8, 36, "none");
                                    }
                                    // The row for the new level supplies the display. At level 6,
                                    // both next columns are -1, so both upgrade texts become
                                    // empty.
                                    float f_v1_old = this.f_house_value [n_house_current_level, 0];
                                    float f_v1_new = this.f_house_value [n_house_current_level, 1];
                                    float f_v2_old = this.f_house_value [n_house_current_level, 2];
                                    float f_v2_new = this.f_house_value [n_house_current_level, 3];
                                    PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val1", f_v1_old);
                                    PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val2", f_v2_old);
                                    this.str_house_value1 = f_v1_old.ToString ();
                                    if (f_v1_new != -1.0f) {
                                        if (f_v1_new < f_v1_old) {
                                            this.str_house_val_upgrade1 = "-";
                                            this.str_house_val_upgrade1 += (f_v1_old - f_v1_new).ToString ();
                                        } else {
                                            this.str_house_val_upgrade1 = "+";
                                            this.str_house_val_upgrade1 += (f_v1_new - f_v1_old).ToString ();
                                        }
                                    } else {
                                        this.str_house_val_upgrade1 = string.Empty;
                                    }
                                    str_house_value2 = ((int)f_v2_old + this.n_house_ballast).ToString ();
                                    if (f_v2_new != -1.0f) {
                                        if (f_v2_new < f_v2_old) {
                                            this.str_house_val_upgrade2 = "-";
                                            this.str_house_val_upgrade2 += (f_v2_old - f_v2_new).ToString ();
                                        } else {
                                            this.str_house_val_upgrade2 = "+";
                                            this.str_house_val_upgrade2 += (f_v2_new - f_v2_old).ToString ();
                                        }
                                    } else {
                                        this.str_house_val_upgrade2 = string.Empty;
                                    }
                                    // At level 6 the score series has no next entry, so its
                                    // upgrade text is blank.
                                    if (nHouse == 4 || nHouse == 5) {
                                        this.str_house_value0 = this.f_house_score_lgt_cnn_value [n_house_current_level].ToString ();
                                        PlayerPrefs.SetFloat (nSlot + "_house_" + nHouse + "_current_val0", this.f_house_score_lgt_cnn_value [n_house_current_level]);
                                        if (n_house_current_level == 6) {
                                            this.str_house_val_upgrade0 = string.Empty;
                                        } else {
                                            int n_score_upgrade = (int)(this.f_house_score_lgt_cnn_value [n_house_current_level + 1] - this.f_house_score_lgt_cnn_value [n_house_current_level]);
                                            this.str_house_val_upgrade0 = "+";
                                            this.str_house_val_upgrade0 += n_score_upgrade.ToString ();
                                        }
                                    }
								}
							}
                            // The window closes when the release lands on the close button (or the
                            // wider wnd_rect_close_max area on iPhone4 and iPhone5), anywhere
                            // outside wndRect, or on the OK button in the OK-only layout. This
                            // test runs after the action tests on the same release.
                            if ((this.screen_resolution.str_name_device == "iPhone4" || this.screen_resolution.str_name_device == "iPhone5") && this.ClickOnElement (this.wnd_rect_close_max, Input.mousePosition) || this.ClickOnElement (this.wnd_rect_close, Input.mousePosition) || !this.ClickOnElement (wndRect, Input.mousePosition) || (this.flag_house_super_easy_interface && this.ClickOnElement (this.wnd_rect_house_btn_ok, Input.mousePosition))) {
                                AudioManager.PlaySound ("click");
                                n_smooth_view = 6;
                                if (!this.flag_fade_routine) {
                                    StartCoroutine (this.fadeRoutine (false, f_update_time));
                                }
                            }
						}
					}
				} else if (n_smooth_view == 6) {
					// The exit slide moves 16% of the remaining way towards the hidden position
					// one screen height above rest. Once it is within one pixel, wndView becomes
					// close_window, which ends the loop after this frame, and nWndLevel is set to
					// -1.
					this.wndRect.y = Mathf.Lerp (this.wndRect.y, wnd_rect_hide_y, 10.0f * f_update_time);
					if (this.wndRect.y <= wnd_rect_hide_y + 1.0f) {
                        wndView = "close_window";
						this.nWndLevel = -1;
					}
				}
                // Element rectangles are derived from wndRect and recomputed only while the window
                // moves. In the resting state they stay as last computed, and the state-5 hit
                // tests use those values.
                if (n_smooth_view != 5) {
					// The close button gets a normal rectangle, a _min variant and the _max area
					// used for iPhone4 and iPhone5 hit tests.
					this.wndCoord (this.wndRect, out this.wnd_rect_close, 92.0f, 23.0f, 5.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_close_min, 93.0f, 24.0f, 4.5f, false);
					this.wndCoordMax (this.wndRect, out this.wnd_rect_close_max, 93.0f, 24.0f, 4.5f, false);
					
					// The image, header, description, level label and the two stat rows are placed
					// at fixed positions inside the window, so they follow it as it slides.
					this.wndCoord (this.wndRect, out this.wnd_rect_house_img, 10.65f, 33.6f, 35.0f, 58.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_header, 31.5f, 13.0f, 70.0f, 29.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_description, 40.0f, 31.5f, 88.0f, 80.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_lvl_up, 10.0f, 62.0f, 35.0f, 70.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_param1, 30.0f, 75.0f, 75.0f, 85.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_param2, 30.0f, 80.0f, 75.0f, 90.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_value1, 75.0f, 75.0f, 83.0f, 85.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_value2, 75.0f, 80.0f, 83.0f, 90.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_val_upgrade1, 83.5f, 75.0f, 97.0f, 85.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_val_upgrade2, 83.5f, 80.0f, 97.0f, 90.0f, false);
					
					// Only houses 4 and 5 place the third stat row. Other houses get empty
					// rectangles for it.
					if (nHouse == 4 || nHouse == 5) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_param0, 30.0f, 70.0f, 75.0f, 80.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_value0, 75.0f, 70.0f, 81.0f, 80.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_val_upgrade0, 81.5f, 70.0f, 95.0f, 80.0f, false);
					} else {
                        this.wnd_rect_house_param0 = this.wnd_rect_house_value0 = this.wnd_rect_house_val_upgrade0 = new Rect (0.0f, 0.0f, 0.0f, 0.0f);
					}
					
					// The easy interface places one big crystal rectangle. Otherwise one to four
					// crystal rectangles are spaced 8 apart and start further left as the count
					// grows: 47 for one, 42 for two, 39 for three and 34 for four. Other prices
					// lay out no crystal icons here.
					if (this.flag_house_easy_interface) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_big_crystal, 44.0f, 65.0f, 15.0f, false);
					} else if (n_house_crystal == 1) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal1, 47.0f, 72.0f, 8.0f, false);
					} else if (n_house_crystal == 2) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal1, 42.0f, 72.0f, 8.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal2, 50.0f, 72.0f, 8.0f, false);
					} else if (n_house_crystal == 3) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal1, 39.0f, 72.0f, 8.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal2, 47.0f, 72.0f, 8.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal3, 55.0f, 72.0f, 8.0f, false);
					} else if (n_house_crystal == 4) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal1, 34.0f, 72.0f, 8.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal2, 42.0f, 72.0f, 8.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal3, 50.0f, 72.0f, 8.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_crystal4, 58.0f, 72.0f, 8.0f, false);
					}
					
					// Each action button gets a full rectangle, a _min rectangle inset by one on
					// every side, and a text rectangle. Destroy, buy and upgrade sit side by side
					// along the bottom.
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_destroy, 6.8f, 86.0f, 38.0f, 102.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_destroy_min, 7.8f, 87.0f, 37.0f, 101.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_destroy_text, 6.8f, 86.0f, 38.0f, 102.5f, false);
					
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_buy, 38.0f, 86.0f, 63.0f, 102.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_buy_min, 39.0f, 87.0f, 62.0f, 101.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_buy_text, 38.0f, 86.0f, 63.0f, 102.5f, false);
					
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_upgrade, 63.0f, 86.0f, 94.5f, 102.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_upgrade_min, 64.0f, 87.0f, 93.5f, 101.5f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_upgrade_text, 66.0f, 86.0f, 88.5f, 102.5f, false);
					
					// The upgrade crystal icon and the OK button use the single-size overload. The
					// OK rectangles are updated only in the OK-only layout.
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_crystal, 85.0f, 86.5f, 8.0f, false);
					this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_crystal_min, 85.0f, 87.5f, 7.0f, false);
					if (this.flag_house_super_easy_interface) {
						this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_ok, 45.5f, 90.0f, 9.0f, false);
						this.wndCoord (this.wndRect, out this.wnd_rect_house_btn_ok_min, 46.0f, 90.5f, 8.5f, false);
					}
				}
				// Yielding null resumes the loop on the next frame.
				yield return null;
			}
		}
		// Reached when the loop ends, or straight away when the window did not open. Either way,
		// wndView becomes "none" and nWndHouse is cleared to -1.
		wndView = "none";
		this.nWndHouse = -1;
	}
}
