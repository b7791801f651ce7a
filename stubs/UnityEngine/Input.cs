// Stand-in for Unity's Input: touches, mouse, keys, named axes and buttons and the accelerometer,
// all set by the host (EngineHost). Touch phases move on from frame to frame as on a device;
// OnMouseDown / OnMouseDrag / OnMouseUp reach the collider under the mouse through the main camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position, m_PositionDelta;
		internal float m_TimeDelta;
		internal int m_TapCount;
		internal TouchPhase m_Phase;
		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_PositionDelta; } }
		public float deltaTime { get { return m_TimeDelta; } }
		public int tapCount { get { return m_TapCount; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
	}

	public sealed class Gyroscope
	{
		public bool enabled;
		public Vector3 rotationRate, gravity = new Vector3(0, -1, 0), userAcceleration;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static readonly HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static GameObject mouseTarget;
		public static Vector3 mousePosition;
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static bool multiTouchEnabled = true;
		public static bool compensateSensors = true;
		public static bool simulateMouseWithTouches;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static string inputString = "";
		static readonly Gyroscope gyroscope = new Gyroscope();
		public static Gyroscope gyro { get { return gyroscope; } }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool anyKey { get { return keysHeld.Count > 0 || mouseHeld[0] || mouseHeld[1] || touchList.Count > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown[0] || mouseDown[1]; } }

		internal static string KeyName(KeyCode k)
		{
			if (k >= KeyCode.A && k <= KeyCode.Z) return k.ToString().ToLowerInvariant();
			if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((int)(k - KeyCode.Alpha0)).ToString();
			switch (k)
			{
				case KeyCode.Space: return "space";
				case KeyCode.Escape: return "escape";
				case KeyCode.Return: return "return";
				case KeyCode.Backspace: return "backspace";
				case KeyCode.Tab: return "tab";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				case KeyCode.LeftControl: return "left ctrl";
				case KeyCode.RightControl: return "right ctrl";
				case KeyCode.LeftAlt: return "left alt";
				case KeyCode.RightAlt: return "right alt";
				case KeyCode.Menu: return "menu";
				case KeyCode.Delete: return "delete";
			}
			if (k >= KeyCode.F1 && k <= KeyCode.F12) return "f" + (int)(k - KeyCode.F1 + 1);
			if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2) return "mouse " + (int)(k - KeyCode.Mouse0);
			return k.ToString().ToLowerInvariant();
		}
		/// <summary>
		/// Any key name is just looked up, so a name Unity does not know gives false here, unlike
		/// Unity, which throws an ArgumentException for an unknown key name.
		/// </summary>
		public static bool GetKey(string name) { return keysHeld.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode k) { return k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 ? mouseHeld[k - KeyCode.Mouse0] : GetKey(KeyName(k)); }
		public static bool GetKeyDown(KeyCode k) { return k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 ? mouseDown[k - KeyCode.Mouse0] : GetKeyDown(KeyName(k)); }
		public static bool GetKeyUp(KeyCode k) { return k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 ? mouseUp[k - KeyCode.Mouse0] : GetKeyUp(KeyName(k)); }
		public static bool GetMouseButton(int b) { return mouseHeld[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }

		// the project's input manager: a named axis from a negative and a positive key (each "a|b" for either)
		internal static readonly Dictionary<string, string[]> keyAxes = new Dictionary<string, string[]>
		{
			{ "Horizontal", new string[] { "left|a", "right|d" } },
			{ "Vertical", new string[] { "down|s", "up|w" } },
		};
		static bool AnyKey(string keys) { foreach (string k in keys.Split('|')) if (GetKey(k)) return true; return false; }

		// Named axes: what the host set, else the keys of the input manager.
		public static float GetAxis(string name)
		{
			float v;
			if (axes.TryGetValue(name, out v)) return v;
			string[] keys;
			// Keys move the axis straight to -1, 0 or 1, and both keys held give 0, unlike Unity,
			// which eases a keyboard axis toward its target by the axis's sensitivity and gravity.
			if (keyAxes.TryGetValue(name, out keys)) return (AnyKey(keys[1]) ? 1 : 0) - (AnyKey(keys[0]) ? 1 : 0);
			// An axis neither set by the host nor listed in keyAxes gives 0 here, unlike Unity,
			// which throws an ArgumentException for an axis that is not set up.
			return 0f;
		}
		/// <summary>
		/// A host-set value is cut to its sign, so 0.3 gives 1, unlike Unity's GetAxisRaw, which
		/// passes a joystick's fractional value through.
		/// </summary>
		public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0 ? 1 : v < 0 ? -1 : 0; }
		public static bool GetButton(string name) { return buttonsHeld.Contains(name) || DefaultButton(name, keysHeld, mouseHeld); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name) || DefaultButton(name, keysDown, mouseDown); }
		public static bool GetButtonUp(string name) { return buttonsUp.Contains(name) || DefaultButton(name, keysUp, mouseUp); }
		static bool DefaultButton(string name, HashSet<string> keys, bool[] mouse)
		{
			switch (name)
			{
				case "Fire1": return keys.Contains("left ctrl") || mouse[0];
				case "Fire2": return keys.Contains("left alt") || mouse[1];
				case "Jump": return keys.Contains("space");
				case "Cancel": return keys.Contains("escape");
				case "Submit": return keys.Contains("return");
			}
			// A button outside this list and the host's sets gives false here, unlike Unity, which
			// throws an ArgumentException for a button that is not set up.
			return false;
		}
		public static void ResetInputAxes() { axes.Clear(); buttonsHeld.Clear(); keysHeld.Clear(); }

		// ---- the host's side ----
		internal static void SetTouch(int fingerId, Vector2 pos, TouchPhase phase)
		{
			int i = touchList.FindIndex(t => t.m_FingerId == fingerId);
			Touch touch = i >= 0 ? touchList[i] : new Touch { m_FingerId = fingerId, m_Position = pos, m_TapCount = 1 };
			touch.m_PositionDelta = pos - touch.m_Position;
			touch.m_Position = pos;
			touch.m_Phase = phase;
			touch.m_TimeDelta = Time.deltaTime;
			if (i >= 0) touchList[i] = touch; else touchList.Add(touch);
		}

		internal static void DispatchMouseEvents()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			if (cam != null)
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit, cam.farClipPlane, Physics.DefaultRaycastLayers)) over = hit.collider.gameObject;
			}
			if (mouseDown[0] && over != null) { mouseTarget = over; Messages.SendEngine(over, "OnMouseDown", Messages.NoArg); }
			else if (mouseHeld[0] && mouseTarget) Messages.SendEngine(mouseTarget, "OnMouseDrag", Messages.NoArg);
			if (mouseUp[0] && mouseTarget)
			{
				GameObject t = mouseTarget;
				mouseTarget = null;
				Messages.SendEngine(t, "OnMouseUp", Messages.NoArg);
				if ((object)over == t) Messages.SendEngine(t, "OnMouseUpAsButton", Messages.NoArg);
			}
		}

		internal static void EndFrame()
		{
			keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
			for (int b = 0; b < 3; b++) { mouseDown[b] = false; mouseUp[b] = false; }
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.m_Phase == TouchPhase.Ended || t.m_Phase == TouchPhase.Canceled) { touchList.RemoveAt(i); continue; }
				t.m_Phase = TouchPhase.Stationary;
				t.m_PositionDelta = Vector2.zero;
				touchList[i] = t;
			}
			inputString = "";
		}
	}
}
