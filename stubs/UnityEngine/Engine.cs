// Stand-in for the Unity player's core: the list of live objects, component life
// (Awake, OnEnable, Start, OnDisable, OnDestroy), Destroy at the end of the frame, Invoke,
// scene loading (scenes are built by the host, see EngineHost) and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static bool buildingAssets;
		internal static int deferDepth;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<WeakReference<Object>> assets = new List<WeakReference<Object>>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static Action pendingLoad;
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		class InvokeEntry { public MonoBehaviour target; public string method; public float time; public float repeat; }

		internal static void ResetState()
		{
			pendingAwake.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); invokes.Clear();
			pendingLoad = null; deferDepth = 0; buildingAssets = false;
			Coroutines.Reset();
			AudioSource.Reset();
		}

		internal static void Register(GameObject go)
		{
			if (go.isAsset) return;
			objects.Add(go);
			components.Add(go.transform);
		}
		internal static void RegisterAsset(Object o) { assets.Add(new WeakReference<Object>(o)); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.isAsset) yield return g;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(name, false);
				if (t == null) t = a.GetType("UnityEngine." + name, false);
				if (t != null) break;
			}
			typeCache[name] = t;
			return t;
		}

		internal static Component[] TypedArray(Type type, IEnumerable<Component> items)
		{
			List<Component> l = new List<Component>(items);
			System.Array a = System.Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Component[])a;
		}

		internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
		{
			// (a base type such as Object itself takes in objects, components and assets alike)
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				foreach (GameObject g in SceneObjects()) if (includeInactive || g.activeInHierarchy) yield return g;
			}
			if (typeof(Component).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(Component)))
			{
				foreach (Component c in components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c) && !c.gameObject.isAsset && (includeInactive || c.gameObject.activeInHierarchy))
						yield return c;
			}
			if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
			{
				foreach (WeakReference<Object> w in assets.ToArray())
				{
					Object o;
					if (w.TryGetTarget(out o) && !o.destroyed && type.IsInstanceOfType(o)) yield return o;
				}
			}
		}

		internal static GameObject FindByPath(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			string[] parts = path.Split('/');
			foreach (GameObject g in SceneObjects())
			{
				if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				// the path must match the object's ancestors, from the nearest up
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 1; i >= 0; i--)
				{
					if (t == null || t.gameObject.name != parts[i]) { ok = false; break; }
					t = t.parentInternal;
				}
				if (ok && name.StartsWith("/") && t != null) ok = false;
				if (ok) return g;
			}
			return null;
		}

		// ---- components ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null) { Debug.LogError("AddComponent asking for invalid type"); return null; }
			if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent rc = (RequireComponent)a;
				foreach (Type t in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(go);
			go.components.Add(c);
			Serializer.FillDefaults(c);
			if (go.isAsset) return c;
			components.Add(c);
			Physics.Register(c);
			if (deferDepth > 0) pendingAwake.Add(c);
			else if (go.activeInHierarchy) Awaken(c);
			return c;
		}

		internal static void RegisterCloned(Component c)
		{
			components.Add(c);
			Physics.Register(c);
			pendingAwake.Add(c);
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour)
			{
				Messages.CallEngine(c, "Awake", Messages.NoArg);
				if (c.destroyed) return;
				pendingStart.Add((MonoBehaviour)c);
			}
			if (c.IsLive && !c.enabledNotified)
			{
				c.enabledNotified = true;
				if (c is MonoBehaviour) Messages.CallEngine(c, "OnEnable", Messages.NoArg);
				else c.OnEngineEnable();
			}
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			List<Component> list = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in list) if (!c.destroyed) Serializer.FillDefaults(c);
			foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Awaken(c);
		}

		internal static void ActivationChanged(GameObject go)
		{
			if (go.isAsset) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				GameObject g = t.gameObject;
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed || (deferDepth > 0 && pendingAwake.Contains(c))) continue;
					if (active && !c.awoken) { Awaken(c); continue; }
					UpdateEnabled(c);
				}
				if (!active) Coroutines.StopAllOn(g);
			}
		}

		internal static void EnabledChanged(Component c)
		{
			if (c.destroyed || c.gameObject == null || c.gameObject.isAsset) return;
			if (deferDepth > 0 && pendingAwake.Contains(c)) return;
			if (!c.awoken) { if (c.gameObject.activeInHierarchy) Awaken(c); return; }
			UpdateEnabled(c);
		}

		static void UpdateEnabled(Component c)
		{
			bool live = c.IsLive;
			if (live && !c.enabledNotified)
			{
				c.enabledNotified = true;
				if (c is MonoBehaviour) Messages.CallEngine(c, "OnEnable", Messages.NoArg);
				else c.OnEngineEnable();
				if (c is MonoBehaviour && !c.started && !pendingStart.Contains((MonoBehaviour)c)) pendingStart.Add((MonoBehaviour)c);
			}
			else if (!live && c.enabledNotified)
			{
				c.enabledNotified = false;
				if (c is MonoBehaviour) Messages.CallEngine(c, "OnDisable", Messages.NoArg);
				else c.OnEngineDisable();
			}
		}

		internal static void RunStarts()
		{
			while (true)
			{
				int i = pendingStart.FindIndex(m => m.destroyed || m.started || m.IsLive);
				if (i < 0) return;
				MonoBehaviour next = pendingStart[i]; // a destroyed one compares equal to null: taken by place
				pendingStart.RemoveAt(i);
				if (next.destroyed || next.started) continue;
				next.started = true;
				Messages.CallEngine(next, "Start", Messages.NoArg);
			}
		}

		// ---- destruction ----
		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, t)));
		}

		internal static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
			{
				if (p.Value > Time.time + 1e-6f) continue;
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> all = new List<Transform>(go.transform.SelfAndDescendants());
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.components.ToArray()) DisableAndDestroy(c);
				if (go.transform.parentInternal != null) go.transform.parentInternal.children.Remove(go.transform);
				go.transform.parentInternal = null;
				foreach (Transform t in all)
				{
					t.gameObject.destroyed = true;
					t.destroyed = true;
					objects.Remove(t.gameObject);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Unity refuses to destroy a Transform and logs an error instead, but here it
				// destroys the whole GameObject with all its children.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				DisableAndDestroy(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DisableAndDestroy(Component c)
		{
			if (c.destroyed) return;
			if (c.enabledNotified)
			{
				c.enabledNotified = false;
				if (c is MonoBehaviour) Messages.CallEngine(c, "OnDisable", Messages.NoArg);
				else c.OnEngineDisable();
			}
			if (c.awoken && c is MonoBehaviour) Messages.CallEngine(c, "OnDestroy", Messages.NoArg);
			if (c is MonoBehaviour) { Coroutines.StopAll((MonoBehaviour)c); CancelInvoke((MonoBehaviour)c, null); }
			if (!(c is Transform)) c.destroyed = true;
			components.Remove(c);
			Physics.Unregister(c);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.target.destroyed) { invokes.Remove(e); continue; }
				if (e.time > Time.time + 1e-6f) continue;
				if (e.repeat > 0) e.time += e.repeat; else invokes.Remove(e);
				if (e.target.gameObject.activeInHierarchy) Messages.CallEngine(e.target, e.method, Messages.NoArg);
			}
		}

		// ---- scenes ----
		internal static void UnloadScene()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentInternal == null && !g.dontDestroy) DestroyNow(g);
			pendingDestroy.RemoveAll(p => !p.Key);
			pendingStart.RemoveAll(m => m.destroyed);
		}

		// ---- the frame ----
		internal static void CallAll(string method)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || !m.started || !m.IsLive) continue;
				if (Messages.Has(m.GetType(), method)) Messages.CallEngine(m, method, Messages.NoArg);
			}
		}

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.realtime += dt;
			Time.unscaledDeltaTime = dt;
			Time.frameDelta = dt * Time.timeScale;
			Time.time += Time.frameDelta;
			Time.timeSinceLevelLoadValue += Time.frameDelta;
			RunStarts();
			Time.fixedAccumulator += Time.frameDelta;
			// The frame's dt is used whole, with no cap from Time.maximumDeltaTime as in Unity, so
			// a long frame runs every fixed step it owes. For example, dt 0.5 with fixedDeltaTime
			// 0.02 runs FixedUpdate 25 times before Update.
			while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Coroutines.Resume(Coroutines.Wait.Fixed);
				Time.inFixedStep = false;
				RunStarts();
			}
			Input.DispatchMouseEvents();
			CallAll("Update");
			RunInvokes();
			Coroutines.Resume(Coroutines.Wait.Frame);
			CallAll("LateUpdate");
			AudioSource.AdvanceAll(Time.frameDelta);
			GUI.RunOnGUI();
			Coroutines.Resume(Coroutines.Wait.EndOfFrame);
			ProcessDestroys();
			Input.EndFrame();
			if (pendingLoad != null)
			{
				Action load = pendingLoad;
				pendingLoad = null;
				load();
			}
		}
	}
}
