// Stand-in for Unity's message dispatch (SendMessage, BroadcastMessage, SendMessageUpwards and
// the engine's own messages such as Update or OnTriggerEnter): every script on an active object
// with a method of that name, public or not; a method with no parameter takes a call that carries
// an argument; among overloads the one whose parameter fits the argument; an IEnumerator result
// runs as a coroutine; no receiver with RequireReceiver logs an error and play goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		internal static readonly object NoArg = new object();
		static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();
		static readonly Assembly engineAssembly = typeof(Messages).Assembly;

		internal static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + "::" + name;
			MethodInfo[] r;
			if (cache.TryGetValue(key, out r)) return r;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type k = t; k != null && k.Assembly != engineAssembly; k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						l.Add(m);
			r = l.ToArray();
			cache[key] = r;
			return r;
		}

		internal static bool Has(Type t, string name) { return Methods(t, name).Length > 0; }

		// The overload that takes this argument, or null when none does.
		internal static MethodInfo Pick(Type t, string name, object arg)
		{
			MethodInfo none = null, fit = null;
			foreach (MethodInfo m in Methods(t, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				if (arg == NoArg) { if (ps[0].IsOptional && fit == null) fit = m; continue; }
				Type pt = ps[0].ParameterType;
				if (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg)) { if (fit == null) fit = m; }
			}
			if (arg == NoArg || arg == null) return none ?? fit;
			return fit ?? none;
		}

		// Calls the method on one component; true when a method of that name exists there.
		internal static bool Deliver(Component c, string name, object arg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = Pick(c.GetType(), name, arg);
			if (m == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name
					+ (arg == NoArg ? " with no parameters but the function requires 1." : " with a parameter of type " + (arg == null ? "null" : arg.GetType().Name) + " that it does not take."));
				return true;
			}
			Invoke(c, m, arg);
			return true;
		}

		internal static object Invoke(Component c, MethodInfo m, object arg)
		{
			object r = null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { arg == NoArg ? Type.Missing : arg };
				r = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			IEnumerator en = r as IEnumerator;
			if (en != null && c is MonoBehaviour) Coroutines.Start((MonoBehaviour)c, en);
			return r;
		}

		internal static void CallEngine(Component c, string name, object arg)
		{
			if (Methods(c.GetType(), name).Length == 0) return;
			MethodInfo m = Pick(c.GetType(), name, arg);
			if (m == null) { Deliver(c, name, arg); return; }
			Invoke(c, m, arg);
		}

		static bool SendTo(GameObject go, string name, object arg)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour) || !go.activeInHierarchy) continue;
				if (Deliver(c, name, arg)) found = true;
			}
			return found;
		}

		internal static void Send(GameObject go, string name, object arg, SendMessageOptions opt)
		{
			bool found = go.activeInHierarchy && SendTo(go, name, arg);
			if (!found && opt == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Broadcast(GameObject go, string name, object arg, SendMessageOptions opt)
		{
			bool found = false;
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy && SendTo(t.gameObject, name, arg)) found = true;
			if (!found && opt == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		internal static void Upwards(GameObject go, string name, object arg, SendMessageOptions opt)
		{
			bool found = false;
			for (Transform t = go.transform; t != null; t = t.parentInternal)
				if (t.gameObject.activeInHierarchy && SendTo(t.gameObject, name, arg)) found = true;
			if (!found && opt == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// The engine's own messages to one object (OnTriggerEnter, OnCollisionEnter, OnMouseDown ...)
		// (physics messages reach disabled scripts too, as in Unity)
		internal static void SendEngine(GameObject go, string name, object arg) { SendEngine(go, name, arg, false); }
		internal static void SendEngine(GameObject go, string name, object arg, bool toDisabled)
		{
			if (go == null || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || m.destroyed || (!m.enabled && !toDisabled) || !go.activeInHierarchy) continue;
				CallEngine(m, name, arg);
			}
		}
	}
}
