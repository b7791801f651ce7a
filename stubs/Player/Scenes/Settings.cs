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
