// Stand-in for the game scene's settings window (part of the game scene, GuiController window 1):
// SettingsController with the control-mode and tilt buttons (Settings_button), the stick labels,
// and the tilt-sensitivity, master-volume and music-volume sliders (generic_slider).
using System;
using UnityEngine;

namespace Player
{
	public static class Settings
	{
		public static void Build(SceneController_game sc, GuiController gui, Transform window)
		{
			SettingsController s = window.gameObject.AddComponent<SettingsController>();
			gui.settings_gui = s;
			s.control_mode_disp = Kit.Text("ControlMode", window, new Vector3(-0.6f, 0.7f, 0), "");
			s.left_stick_x = Kit.Text("LeftStickX", window, new Vector3(-0.9f, 0.5f, 0), "");
			s.left_stick_y = Kit.Text("LeftStickY", window, new Vector3(-0.9f, 0.4f, 0), "");
			s.right_stick_x = Kit.Text("RightStickX", window, new Vector3(0.9f, 0.5f, 0), "");
			s.right_stick_y = Kit.Text("RightStickY", window, new Vector3(0.9f, 0.4f, 0), "");
			s.accel_disp = Kit.Text("AccelStatus", window, new Vector3(-0.6f, 0.2f, 0), "");
			s.controlNames_plane = Names(new string[][]
			{
				new string[] { "RUDDER", "ELEVATOR", "AILERONS", "THROTTLE" },
				new string[] { "RUDDER", "THROTTLE", "AILERONS", "ELEVATOR" },
				new string[] { "AILERONS", "ELEVATOR", "RUDDER", "THROTTLE" },
				new string[] { "AILERONS", "THROTTLE", "RUDDER", "ELEVATOR" },
			});
			s.controlNames_heli = Names(new string[][]
			{
				new string[] { "YAW", "PITCH", "ROLL", "THRUST" },
				new string[] { "YAW", "THRUST", "ROLL", "PITCH" },
				new string[] { "ROLL", "PITCH", "YAW", "THRUST" },
				new string[] { "ROLL", "THRUST", "YAW", "PITCH" },
			});
			s.controlNames_generic = s.controlNames_plane;
			s.accel_sens_slider = Slider("TiltSlider", window, 0, 0.1f);
			s.volume_slider = Slider("VolumeSlider", window, 1, -0.2f);
			s.music_volume_slider = Slider("MusicSlider", window, 2, -0.5f);
			string[] names = { "SettingsBack", "ControlModeButton", "AccelButton", "CalibrateButton" };
			for (int i = 0; i < names.Length; i++)
			{
				GameObject b = Kit.Box(names[i], window, new Vector3(-1.1f, 0.7f - 0.25f * i, 0), new Vector3(0.2f, 0.12f, 0.1f));
				Settings_button sb = b.AddComponent<Settings_button>();
				sb.button_id = i;
				sb.settingsController = s;
				sb.button_mesh = b.AddComponent<MeshFilter>();
				sb.buttonRegular = new Mesh { name = names[i] + "_up" };
				sb.buttonPressed = new Mesh { name = names[i] + "_down" };
			}
			// the back button closes the settings window and brings the pause menu back
			Button_univ back = window.Find("SettingsBack").gameObject.AddComponent<Button_univ>();
			back.window_id = 0;
			back.close_window = true;
			back.close_window_id = 1;
		}

		// The pause menu's options panel (its tab hides and shows it) with the heli tuning, the plane
		// options and the graphics-quality buttons, and the two windows those open (GuiController
		// windows 4 and 5). The plane options window starts active: it finds its plane, then closes.
		public static void Options(SceneController_game sc, Transform pause, Camera guiCam, Transform advanced, Transform vehicleOpts)
		{
			GameObject panel = Kit.Obj("OptionsMenu", pause, new Vector3(1, 0, 0));
			OptionsMenu om = panel.AddComponent<OptionsMenu>();
			// shown, the panel's left edge is the screen's right edge, where the camera's right edge is
			float shown = guiCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0) + guiCam.transform.forward).x;
			om.device_revealed_pos = new float[] { shown, shown, shown, shown };
			// hidden, only the tab at the panel's left stays on the screen
			om.device_hidden_pos = new float[] { shown + 0.45f, shown + 0.45f, shown + 0.45f, shown + 0.45f };
			om.hs_time = 1;
			Kit.Box("OptionsTab", panel.transform, new Vector3(-0.55f, 0, 0), new Vector3(0.1f, 0.4f, 0.1f)).AddComponent<OptionsMenuShowHide>().cont = om;
			om.advanced_setup_button = WindowButton("AdvancedButton", panel.transform, 0.3f, 4);
			om.vehicle_opts_button = WindowButton("VehicleOptsButton", panel.transform, 0.1f, 5);
			GameObject graphics = Hud.Button("GraphicsButton", panel.transform, new Vector3(-0.3f, -0.1f, 0));
			SwitchGraphicMode sg = graphics.AddComponent<SwitchGraphicMode>();
			sg.quality_levels = new QualityLevel[] { QualityLevel.Fastest, QualityLevel.Simple, QualityLevel.Good, QualityLevel.Fantastic };
			Button_univ gb = graphics.GetComponent<Button_univ>();
			gb.isAction = true;
			gb.isManaged = true;
			gb.script_obj = graphics;
			gb.functionToCall = "ChangeQualityLevel";

			// the heli tuning: a slider for each of the heli's four tuned values, and its defaults
			SettingsAdvancedController adv = advanced.gameObject.AddComponent<SettingsAdvancedController>();
			string[] tuned = { "STABILIZER", "PITCH RATE", "TAIL ROTOR", "ROLL RATE" };
			adv.setting = new SettingArea[tuned.Length];
			for (int i = 0; i < tuned.Length; i++)
			{
				GameObject area = Kit.Obj("Tuning_" + i, advanced, new Vector3(0, 0.5f - 0.3f * i, 0));
				Kit.Text("Name", area.transform, new Vector3(-0.6f, 0, 0), tuned[i]);
				generic_slider sl = Slider("TuningSlider_" + i, area.transform, 10 + i, 0);
				sl.overrideSaveName = true;
				sl.slider_save_name = "tuning_" + i;
				adv.setting[i] = new SettingArea { name = tuned[i], slider = sl, obj = area, level_display = sl.text_display };
			}
			adv.message_displayer = Kit.Text("NoSetupMessage", advanced, new Vector3(0, 0.7f, 0), "");
			adv.message_line_length = 30;
			adv.no_setup_available_message = "No setup available for this vehicle.";
			Hud.ManagedButton("DefaultsButton", advanced, new Vector3(0.9f, -0.6f, 0), advanced.gameObject, "HeliValueDefault");
			BackButton("AdvancedBack", advanced, 4);

			// the plane options: ON / OFF toggles sent to the plane
			SettingsVehicleController veh = vehicleOpts.gameObject.AddComponent<SettingsVehicleController>();
			string[][] opts = { new string[] { "AUTO ELEVATOR", "Keeps the nose level when you let go of the stick.", "SetupAutoElevator" },
				new string[] { "EASY RUDDER", "Turns with the ailerons, the rudder follows.", "SetupEasyRudder" } };
			veh.setting = new VehicleSettingArea[opts.Length];
			for (int i = 0; i < opts.Length; i++)
			{
				GameObject area = Kit.Obj("Option_" + i, vehicleOpts, new Vector3(0, 0.5f - 0.4f * i, 0));
				GameObject toggle = Hud.ManagedButton("OptionToggle_" + i, area.transform, new Vector3(0.8f, 0, 0), vehicleOpts.gameObject, "SettingButtonPressed");
				Button_univ tb = toggle.GetComponent<Button_univ>();
				tb.send_id = true;
				tb.this_id = i;
				veh.setting[i] = new VehicleSettingArea { name = opts[i][0], description = opts[i][1], desc_line_length = 40, function_to_call = opts[i][2], obj = area,
					name_disp = Kit.Text("Name", area.transform, new Vector3(-0.6f, 0.1f, 0), ""), content_disp = Kit.Text("Description", area.transform, new Vector3(-0.6f, -0.05f, 0), ""),
					status_display = Kit.Text("Status", area.transform, new Vector3(0.8f, 0.15f, 0), "") };
			}
			veh.message_displayer = Kit.Text("NoSetupMessage", vehicleOpts, new Vector3(0, 0.7f, 0), "");
			veh.message_line_length = 30;
			veh.no_setup_available_message = "No options for this vehicle.";
			BackButton("VehicleBack", vehicleOpts, 5);
		}

		// a button of the options panel that opens a window over the pause menu
		static GameObject WindowButton(string name, Transform parent, float y, int window)
		{
			GameObject b = Hud.Button(name, parent, new Vector3(-0.3f, y, 0));
			Button_univ bu = b.GetComponent<Button_univ>();
			bu.window_id = window;
			bu.close_window = true;
			bu.close_window_id = 0;
			return b;
		}

		// back to the pause menu from window `id`
		static void BackButton(string name, Transform window, int id)
		{
			Button_univ back = Hud.Button(name, window, new Vector3(-1.1f, 0.7f, 0)).GetComponent<Button_univ>();
			back.window_id = 0;
			back.close_window = true;
			back.close_window_id = id;
		}

		static ControlNames[] Names(string[][] n)
		{
			ControlNames[] r = new ControlNames[n.Length];
			for (int i = 0; i < n.Length; i++) r[i] = new ControlNames { names = n[i] };
			return r;
		}

		// a slider across the middle of the screen: touch from x 397 to 627 sets 0 to 1
		static generic_slider Slider(string name, Transform window, int id, float y)
		{
			GameObject go = Kit.Box(name, window, new Vector3(0, y, 0), new Vector3(0.6f, 0.12f, 0.1f));
			go.transform.localRotation = Quaternion.Euler(0, 180, 0);
			generic_slider s = go.AddComponent<generic_slider>();
			s.slider_id = id;
			s.text_display = Kit.Text(name + "_value", window, new Vector3(0.5f, y, 0), "");
			s.slider_indicator = Kit.Obj(name + "_indicator", go.transform).transform;
			s.slider_bar = Kit.Obj(name + "_bar", go.transform).transform;
			s.indicator_start = 0.3f;
			s.indicator_end = -0.3f;
			s.slider_bar_start = 0.3f;
			s.slider_bar_end = -0.3f;
			s.screen_iPhone = new Vector2(1.3333f, -1.3333f);
			s.screen_iPad = new Vector2(1.3333f, -1.3333f);
			return s;
		}
	}
}
