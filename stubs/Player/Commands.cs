// The Player's typed commands: the player's input (taps, clicks, sticks, keys, axes, tilt, text)
// and looks at the game's state. One command a line; "help" lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public class Commands
	{
		public const string Help =
@"frames N            run N frames (0.02 s each)
wait S              run S seconds of frames
tap NAME            touch the named object and let go (through the FingerManager's camera)
hold NAME S         touch the named object, hold it S seconds, let go
drag NAME DX DY     touch the named object, move the finger DX, DY pixels, let go
pinch D             two fingers at the screen's centre move D pixels apart (D < 0: together)
click NAME          mouse click on the named object (OnMouseDown / OnMouseUp)
stick left|right X Y   hold the on-screen stick at X, Y (-1..1 from its centre); stick left|right off lets go
key K               press and release key K (down one frame, up the next)
keydown K / keyup K hold or release key K
axis NAME V         set the named input axis (e.g. Vertical_2 1); axis NAME off clears it
button NAME down|up the named input button
tilt X Y Z          the accelerometer reading
send OBJ METHOD [ARG]  SendMessage to the named object, as an EZ GUI button does
type TEXT           type into the on-screen keyboard and press Done
guiclick TEXT       click the OnGUI button with this text; gui lists what OnGUI shows
guiclick TEXT #N    click the Nth OnGUI button with this text
guitype TEXT        type into the OnGUI text field (the first one OnGUI shows)
show NAME           the named object: active, position, components, texts
hud                 the texts on screen (the HUD, the menu panels)
get OBJ COMPONENT MEMBER   a field or property of a component of the named object
prefs [KEY]         PlayerPrefs (all, or one key)
internet on|off     whether the device has a connection (appstore.internet_available)
peer connect|disconnect ID   a GameKit peer joins or leaves
peer say TEXT       the peer's reliable message (e.g. Connected#2002#0); peer pos TEXT its position message
peer sent           the reliable messages the game sent since the last look, and its last position message
scene [N]           the loaded scene; scene N loads scene N (4: the developer tools)
log on|off          print Debug.Log or not
quit                leave";

		readonly Func<string, bool> printer;
		public bool quit;
		public static bool showLog = true;

		public Commands(Func<string, bool> print) { printer = print; }

		void Out(string s) { printer(s); }

		public void Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] a = Tokens(line);
			string rest = line.Length > a[0].Length ? line.Substring(a[0].Length).Trim() : "";
			try { Execute(a, rest); }
			catch (Exception e) { Out("error: " + e.Message); }
		}

		// words split by spaces; "a name with spaces" in double quotes is one word
		static string[] Tokens(string line)
		{
			List<string> l = new List<string>();
			StringBuilder w = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in line)
			{
				if (c == '"') { quoted = !quoted; any = true; continue; }
				if (c == ' ' && !quoted) { if (any) l.Add(w.ToString()); w.Clear(); any = false; continue; }
				w.Append(c);
				any = true;
			}
			if (any) l.Add(w.ToString());
			return l.ToArray();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		void Execute(string[] a, string rest)
		{
			switch (a[0].ToLowerInvariant())
			{
				case "help": Out(Help); break;
				case "frames": EngineHost.Frames(int.Parse(a[1])); break;
				case "wait": EngineHost.Frames(Mathf.RoundToInt(F(a[1]) / EngineHost.FrameTime)); break;
				case "tap": Touch(a[1], 0, 0, 0); break;
				case "hold": Touch(a[1], F(a[2]), 0, 0); break;
				case "drag": Touch(a[1], 0, F(a[2]), F(a[3])); break;
				case "pinch": Pinch(F(a[1])); break;
				case "click": Click(a[1]); break;
				case "stick": Stick(a[1], a[2], a.Length > 3 ? a[3] : "0"); break;
				case "key": EngineHost.KeyDown(a[1]); EngineHost.Frame(); EngineHost.KeyUp(a[1]); EngineHost.Frame(); break;
				case "keydown": EngineHost.KeyDown(a[1]); break;
				case "keyup": EngineHost.KeyUp(a[1]); break;
				case "axis": if (a[2] == "off") EngineHost.ClearAxis(a[1]); else EngineHost.SetAxis(a[1], F(a[2])); break;
				case "button": if (a[2] == "down") EngineHost.ButtonDown(a[1]); else EngineHost.ButtonUp(a[1]); break;
				case "tilt": EngineHost.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
				case "send": Send(a); break;
				case "type": Out(EngineHost.TypeText(rest) ? "typed \"" + rest + "\"" : "no keyboard is open"); EngineHost.Frame(); break;
				case "guiclick": EngineHost.ClickGui(rest); EngineHost.Frame(); break;
				case "guitype": EngineHost.TypeGui(rest); EngineHost.Frame(); break;
				case "gui": foreach (string s in EngineHost.GuiShown) Out(s); break;
				case "show": Show(a[1]); break;
				case "hud": Hud(); break;
				case "get": Out(Get(a[1], a[2], a[3])); break;
				case "prefs": Prefs(a.Length > 1 ? a[1] : null); break;
				case "internet": appstore.internetSetting = a[1] == "on" ? 1 : 0; Out("internet " + a[1]); break;
				case "peer": Peer(a, rest); break;
				case "scene": if (a.Length > 1) { Application.LoadLevel(int.Parse(a[1])); EngineHost.Frame(); } Out("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\""); break;
				case "log": showLog = a[1] == "on"; break;
				case "quit": case "exit": quit = true; break;
				default: Out("unknown command \"" + a[0] + "\" (help lists them)"); break;
			}
		}

		// ---- finding things ----
		public static GameObject Find(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g != null) return g;
			// inactive objects too, for "show"
			foreach (GameObject go in Object.FindObjectsOfTypeAll(typeof(GameObject)))
			{
				if (go.name == name && !EngineHost.IsAsset(go)) return go;
			}
			return null;
		}

		static Camera TouchCamera()
		{
			FingerManager fm = Object.FindObjectOfType<FingerManager>();
			if (fm != null && fm.touch_cam != null) return fm.touch_cam;
			return Camera.main;
		}

		static Vector3 Centre(GameObject g)
		{
			return g.collider != null ? g.collider.bounds.center : g.transform.position;
		}

		bool OnScreen(Vector2 p) { return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height; }

		// ---- input ----
		void Touch(string name, float holdSeconds, float dx, float dy)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) { Out("no active object named \"" + name + "\""); return; }
			Camera cam = TouchCamera();
			Vector2 p = EngineHost.ScreenPoint(Centre(g), cam);
			if (!OnScreen(p)) { Out("\"" + name + "\" is not on the screen"); return; }
			const int finger = 5;
			EngineHost.TouchBegin(finger, p);
			EngineHost.Frame();
			int n = Mathf.RoundToInt(holdSeconds / EngineHost.FrameTime);
			for (int i = 0; i < n; i++) EngineHost.Frame();
			if (dx != 0 || dy != 0)
			{
				const int steps = 5;
				for (int i = 1; i <= steps; i++)
				{
					EngineHost.TouchMove(finger, p + new Vector2(dx, dy) * i / steps);
					EngineHost.Frame();
				}
				p += new Vector2(dx, dy);
			}
			EngineHost.TouchEnd(finger, p);
			EngineHost.Frame();
			EngineHost.Frame();
		}

		void Click(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) { Out("no active object named \"" + name + "\""); return; }
			Camera best = null;
			foreach (Camera c in Camera.allCameras)
				if ((c.cullingMask & (1 << g.layer)) != 0 && (best == null || c.depth > best.depth)) best = c;
			Vector2 p = EngineHost.ScreenPoint(Centre(g), best);
			if (!OnScreen(p)) { Out("\"" + name + "\" is not on the screen"); return; }
			EngineHost.MouseDown(p, 0);
			EngineHost.Frame();
			EngineHost.MouseUp(p, 0);
			EngineHost.Frame();
			EngineHost.Frame();
		}

		// The analog sticks read the touches themselves: a touch begun inside the stick's bounds
		// and moved from its centre.
		void Stick(string side, string x, string y)
		{
			int finger = side == "left" ? 1 : 2;
			GameObject g = GameObject.Find(side == "left" ? "LeftStick" : "RightStick");
			if (g == null) { Out("the " + side + " stick is not on the screen"); return; }
			AnalogStick stick = g.GetComponent<AnalogStick>();
			if (x == "off")
			{
				Touch t;
				if (Held(finger, out t)) { EngineHost.TouchEnd(finger, t.position); EngineHost.Frame(); }
				return;
			}
			Rect bounds = (Rect)typeof(AnalogStick).GetField("stickBounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(stick);
			Vector2 centre = new Vector2(bounds.center.x, Screen.height - bounds.center.y);
			Vector2 target = centre + new Vector2(F(x) * bounds.width / 2, F(y) * bounds.height / 2);
			Touch held;
			if (!Held(finger, out held))
			{
				EngineHost.TouchBegin(finger, centre);
				EngineHost.Frame();
			}
			EngineHost.TouchMove(finger, target);
			EngineHost.Frame();
		}

		void Pinch(float d)
		{
			Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f), gap = new Vector2(50, 0);
			EngineHost.TouchBegin(6, c - gap);
			EngineHost.TouchBegin(7, c + gap);
			EngineHost.Frame();
			const int steps = 5;
			for (int i = 1; i <= steps; i++)
			{
				Vector2 g = gap + new Vector2(d / 2 * i / steps, 0);
				EngineHost.TouchMove(6, c - g);
				EngineHost.TouchMove(7, c + g);
				EngineHost.Frame();
			}
			Vector2 end = gap + new Vector2(d / 2, 0);
			EngineHost.TouchEnd(6, c - end);
			EngineHost.TouchEnd(7, c + end);
			EngineHost.Frame();
		}

		static bool Held(int finger, out Touch t)
		{
			foreach (Touch x in Input.touches) if (x.fingerId == finger) { t = x; return true; }
			t = new Touch();
			return false;
		}

		// An EZ GUI button calls the method on the script it holds, even on an object that is not
		// active; an active object gets it as a message.
		void Send(string[] a)
		{
			object arg = null;
			if (a.Length > 3)
			{
				string s = string.Join(" ", a, 3, a.Length - 3);
				int i; float f;
				arg = s;
				if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) arg = i;
				else if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) arg = f;
				else if (s == "true" || s == "false") arg = s == "true";
			}
			GameObject g = GameObject.Find(a[1]);
			if (g != null)
			{
				if (arg == null) g.SendMessage(a[2]); else g.SendMessage(a[2], arg);
			}
			else
			{
				g = Find(a[1]);
				if (g == null) { Out("no object named \"" + a[1] + "\""); return; }
				bool called = false;
				foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
				{
					MethodInfo mi = m.GetType().GetMethod(a[2], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, arg == null ? Type.EmptyTypes : new Type[] { arg.GetType() }, null);
					if (mi == null) continue;
					object r = mi.Invoke(m, arg == null ? null : new object[] { arg });
					if (r is System.Collections.IEnumerator && m.gameObject.activeInHierarchy) m.StartCoroutine((System.Collections.IEnumerator)r);
					called = true;
				}
				if (!called) Out(a[1] + " (inactive) has no " + a[2]);
			}
			EngineHost.Frame();
		}

		// ---- looks ----
		void Show(string name)
		{
			GameObject g = Find(name);
			if (g == null) { Out("no object named \"" + name + "\""); return; }
			StringBuilder sb = new StringBuilder();
			sb.Append(name).Append(g.activeInHierarchy ? " active" : " inactive");
			sb.Append(" at ").Append(g.transform.position.ToString("F2"));
			sb.Append(" rotation ").Append(g.transform.eulerAngles.ToString("F0"));
			Rigidbody rb = g.GetComponent<Rigidbody>();
			if (rb != null) sb.Append(" velocity ").Append(rb.velocity.ToString("F2"));
			sb.Append("\n  components:");
			foreach (Component c in g.GetComponents<Component>()) if (!(c is Transform)) sb.Append(' ').Append(c.GetType().Name);
			foreach (TextMesh t in g.GetComponentsInChildren<TextMesh>(true))
				if (!string.IsNullOrEmpty(t.text)) sb.Append("\n  ").Append(t.name).Append(": \"").Append(t.text.Replace("\n", " / ")).Append('"').Append(t.gameObject.activeInHierarchy ? "" : " (hidden)");
			Out(sb.ToString());
		}

		void Hud()
		{
			foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)))
			{
				if (t.gameObject.layer != Kit.GuiLayer || string.IsNullOrEmpty(t.text) || (t.renderer != null && !t.renderer.enabled)) continue;
				Out(Path(t.transform) + ": \"" + t.text.Replace("\n", " / ") + "\"");
			}
		}

		static string Path(Transform t)
		{
			string p = t.name;
			for (Transform x = t.parent; x != null && x.parent != null && x.name != "GuiPlane"; x = x.parent) p = x.name + "/" + p;
			return p;
		}

		string Get(string obj, string comp, string member)
		{
			GameObject g = Find(obj);
			if (g == null) return "no object named \"" + obj + "\"";
			Component c = g.GetComponent(comp);
			if (c == null) return obj + " has no " + comp;
			object v = Member(c, member);
			return obj + "." + comp + "." + member + " = " + Format(v);
		}

		public static object Member(object o, string path)
		{
			foreach (string part in path.Split('.'))
			{
				if (o == null) return null;
				Type t = o.GetType();
				FieldInfo f = t.GetField(part, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (f != null) { o = f.GetValue(o); continue; }
				PropertyInfo p = t.GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
				if (p != null) { o = p.GetValue(o); continue; }
				throw new ArgumentException(t.Name + " has no member " + part);
			}
			return o;
		}

		static string Format(object v)
		{
			if (v == null) return "null";
			if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
			if (v is Array)
			{
				List<string> l = new List<string>();
				foreach (object x in (Array)v) l.Add(Format(x));
				return "[" + string.Join(", ", l) + "]";
			}
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		// The other device of a two-player match, through the GameKit stand-in
		int peerSeen;
		void Peer(string[] a, string rest)
		{
			string text = rest.Substring(a[1].Length).Trim();
			switch (a[1])
			{
				case "connect": PeerLink.ConnectPeer(a[2]); break;
				case "disconnect": PeerLink.DisconnectPeer(a[2]); break;
				case "say": case "pos":
					// reliable messages come in through receivedRawBytes2, positions through receivedRawBytes
					string method = a[1] == "say" ? "receivedRawBytes2" : "receivedRawBytes";
					Out(PeerLink.Deliver("MultiplayerNetworkController", method, Encoding.UTF8.GetBytes(text)) ? "delivered" : "no MultiplayerNetworkController");
					break;
				case "sent":
					string last = null;
					for (; peerSeen < PeerLink.sent.Count; peerSeen++)
					{
						PeerLink.Message m = PeerLink.sent[peerSeen];
						string body = m.bytes != null ? Encoding.UTF8.GetString(m.bytes) : m.text;
						if (m.reliable) Out("sent " + m.methodName + " \"" + body + "\"");
						else last = body;
					}
					if (last != null) Out("last position " + last);
					return; // a look: no frame runs
			}
			EngineHost.Frame();
		}

		void Prefs(string key)
		{
			foreach (KeyValuePair<string, object> kv in PlayerPrefs.All)
				if (key == null || kv.Key == key) Out(kv.Key + " = " + Format(kv.Value));
		}
	}
}
