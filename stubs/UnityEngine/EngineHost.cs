// The host's side of the engine stand-in (what the Unity player does around the game's code):
// register scenes and Resources, build prefabs, load a scene, run frames, set the input, click
// an OnGUI button, type into the on-screen keyboard, and start over.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 0.02f;

		public static void RegisterScene(int index, string name, Action build)
		{
			Application.scenes.RemoveAll(s => s.index == index);
			Application.scenes.Add(new Application.Scene { index = index, name = name, build = build });
		}

		public static void RegisterResource(string path, Object asset) { Resources.registered[path] = asset; }

		// Builds a prefab: objects made inside build belong to the asset, not to the scene, and
		// their scripts do not run until the prefab is instantiated.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			bool saved = Engine.buildingAssets;
			Engine.buildingAssets = true;
			GameObject root;
			try
			{
				root = new GameObject(name);
				build(root);
			}
			finally { Engine.buildingAssets = saved; }
			foreach (Component c in root.GetComponentsInChildren<Component>(true)) Serializer.FillDefaults(c);
			return root;
		}
		public static bool IsAsset(GameObject go) { return go.isAsset; }

		// Loads a scene at once (between frames), as the player does at its start.
		public static void LoadScene(int index)
		{
			Application.Scene s = Application.Find(index);
			if (s == null) throw new ArgumentException("no scene " + index);
			Application.Load(s, false);
		}

		public static void Frame() { Engine.Frame(FrameTime); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(FrameTime); }
		// Runs frames until the condition holds (true) or the count runs out (false).
		public static bool FramesUntil(Func<bool> condition, int max)
		{
			for (int i = 0; i < max; i++)
			{
				if (condition()) return true;
				Engine.Frame(FrameTime);
			}
			return condition();
		}

		// ---- input ----
		public static void TouchBegin(int finger, Vector2 pos) { Input.SetTouch(finger, pos, TouchPhase.Began); }
		public static void TouchMove(int finger, Vector2 pos) { Input.SetTouch(finger, pos, TouchPhase.Moved); }
		public static void TouchEnd(int finger, Vector2 pos) { Input.SetTouch(finger, pos, TouchPhase.Ended); }
		public static int TouchCount { get { return Input.touchList.Count; } }
		public static void KeyDown(string key)
		{
			key = key.ToLowerInvariant();
			if (Input.keysHeld.Add(key)) Input.keysDown.Add(key);
		}
		public static void KeyUp(string key)
		{
			key = key.ToLowerInvariant();
			if (Input.keysHeld.Remove(key)) Input.keysUp.Add(key);
		}
		// the project's input manager: an axis from a negative and a positive key ("a|b" for either)
		public static void DefineAxis(string name, string negative, string positive) { Input.keyAxes[name] = new string[] { negative, positive }; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void ClearAxis(string name) { Input.axes.Remove(name); }
		public static void ButtonDown(string name) { if (Input.buttonsHeld.Add(name)) Input.buttonsDown.Add(name); }
		public static void ButtonUp(string name) { if (Input.buttonsHeld.Remove(name)) Input.buttonsUp.Add(name); }
		public static void MouseDown(Vector2 pos, int button) { Input.mousePosition = pos; Input.mouseHeld[button] = true; Input.mouseDown[button] = true; }
		public static void MouseMove(Vector2 pos) { Input.mousePosition = pos; }
		public static void MouseUp(Vector2 pos, int button) { Input.mousePosition = pos; Input.mouseHeld[button] = false; Input.mouseUp[button] = true; }
		public static void SetAcceleration(Vector3 a) { Input.acceleration = a; }
		// Types text into the open on-screen keyboard and presses Done; false when none is open.
		public static bool TypeText(string text) { return TouchScreenKeyboard.Type(text); }
		public static bool KeyboardOpen { get { return TouchScreenKeyboard.visible; } }
		// Clicks the OnGUI button with this text in the next frame's OnGUI pass.
		public static void ClickGui(string text) { GUI.clicks.Add(text.Trim()); }
		public static void TypeGui(string text) { GUI.typed["field"] = text; }
		public static IList<string> GuiShown { get { return GUI.lastDrawn; } }

		// Where a world point shows on the screen through the main camera.
		public static Vector2 ScreenPoint(Vector3 world, Camera cam)
		{
			Vector3 p = (cam ?? Camera.main).WorldToScreenPoint(world);
			return new Vector2(p.x, p.y);
		}

		// ---- start over (between tests) ----
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToArray()) if (!g.destroyed) Engine.DestroyNow(g);
			Engine.objects.Clear();
			Engine.components.Clear();
			Engine.ResetState();
			Application.scenes.Clear();
			Application.level = -1;
			Application.levelName = "";
			Application.loading = false;
			Resources.registered.Clear();
			PlayerPrefs.values.Clear();
			Input.touchList.Clear(); Input.keysHeld.Clear(); Input.keysDown.Clear(); Input.keysUp.Clear();
			Input.axes.Clear(); Input.buttonsHeld.Clear(); Input.buttonsDown.Clear(); Input.buttonsUp.Clear();
			for (int b = 0; b < 3; b++) { Input.mouseHeld[b] = Input.mouseDown[b] = Input.mouseUp[b] = false; }
			Input.acceleration = new Vector3(0, 0, -1);
			Time.time = Time.fixedTime = Time.realtime = Time.fixedAccumulator = Time.timeSinceLevelLoadValue = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			GUI.clicks.Clear(); GUI.typed.Clear(); GUI.lastDrawn.Clear();
			TouchScreenKeyboard.open = null;
			AudioListener.volume = 1; AudioListener.pause = false;
			Debug.errorCount = 0;
			Physics.Reset();
		}
	}
}
