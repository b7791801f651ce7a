// Stand-in for Unity's serializer as the game sees it: the defaults an added component gets
// (public and [SerializeField] arrays and lists empty, [Serializable] class fields filled, strings
// ""), and Instantiate, which copies a hierarchy's serialized values and points references
// inside the copy at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	internal static class Serializer
	{
		static readonly Assembly engineAssembly = typeof(Serializer).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly HashSet<Type> unityValueTypes = new HashSet<Type> {
			typeof(Vector2), typeof(Vector3), typeof(Vector4), typeof(Quaternion), typeof(Matrix4x4), typeof(Color), typeof(Color32),
			typeof(Rect), typeof(Bounds), typeof(LayerMask) };

		// The fields Unity would serialize; for the engine's own components, all their state.
		internal static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] r;
			if (fieldCache.TryGetValue(t, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type k = t; k != null && k != typeof(Object) && k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
			{
				bool engine = k.Assembly == engineAssembly;
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (engine) { if (k != typeof(Transform) && !f.IsNotSerialized) l.Add(f); continue; }
					if (f.IsNotSerialized || f.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (!IsSerializable(f.FieldType, 0)) continue;
					l.Add(f);
				}
			}
			r = l.ToArray();
			fieldCache[t] = r;
			return r;
		}

		internal static bool IsSerializableClass(Type t)
		{
			return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && t.Assembly != engineAssembly && !t.IsArray
				&& t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static bool IsSerializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || unityValueTypes.Contains(t)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t == typeof(AnimationCurve) || t == typeof(GUIStyle)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType(), depth);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], depth);
			if (t.IsValueType) return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsGenericType;
			return IsSerializableClass(t);
		}

		// ---- defaults for an added component ----
		internal static void FillDefaults(object o) { FillDefaults(o, 0); }
		static void FillDefaults(object o, int depth)
		{
			// Nested [Serializable] objects are filled only down to depth 7 here, and CopyValue
			// copies them only to depth 8. Unity's serializer allows a nesting depth of ten.
			if (o == null || depth > 7) return;
			Type t = o.GetType();
			bool engine = t.Assembly == engineAssembly;
			foreach (FieldInfo f in Fields(t))
			{
				if (engine) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, System.Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft == typeof(AnimationCurve)) f.SetValue(o, new AnimationCurve());
					else if (IsSerializableClass(ft) && depth < 7)
					{
						object n = New(ft);
						if (n != null) { FillDefaults(n, depth + 1); f.SetValue(o, n); }
					}
				}
				else if (ft.IsArray && IsSerializableClass(ft.GetElementType()))
				{
					System.Array a = (System.Array)v;
					for (int i = 0; i < a.Length; i++)
					{
						object e = a.GetValue(i);
						if (e == null) { e = New(ft.GetElementType()); a.SetValue(e, i); }
						FillDefaults(e, depth + 1);
					}
				}
				else if (IsSerializableClass(ft)) FillDefaults(v, depth + 1);
			}
		}

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (Exception) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		// ---- Instantiate ----
		static readonly object Skip = new object();

		internal static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			// A null field value stays null in the copy. After Unity's Instantiate, a null string
			// field becomes "", a null array or list becomes empty, and a null [Serializable]
			// class field gets a new instance.
			if (v == null) return null;
			Object uo = v as Object;
			if (uo != null)
			{
				Object m;
				if (map.TryGetValue(uo, out m)) return m;
				return uo;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return v;
			if (t.IsArray)
			{
				System.Array a = (System.Array)v;
				System.Array n = System.Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1);
					if (e != Skip) n.SetValue(e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = CopyValue(e, null, map, depth + 1); n.Add(c == Skip ? null : c); }
				return n;
			}
			if (t.IsValueType)
			{
				if (t.Assembly == engineAssembly || t.Assembly == typeof(object).Assembly) return v;
				object boxed = v;
				CopyFields(v, boxed, map, depth + 1, false);
				return boxed;
			}
			// Only the keys are carried over here, so the copy gets default wrap modes. Unity's
			// copy also keeps the curve's pre- and post-wrap modes.
			if (t == typeof(AnimationCurve)) return new AnimationCurve(((AnimationCurve)v).keys);
			if (IsSerializableClass(t) && depth < 8)
			{
				object n = New(t);
				CopyFields(v, n, map, depth + 1, false);
				return n;
			}
			if (t.Assembly == engineAssembly) return v;
			return Skip;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth, bool engineComponent)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				object v = f.GetValue(src);
				object c = engineComponent ? CopyEngineValue(v, map) : CopyValue(v, f.FieldType, map, depth);
				if (c != Skip) f.SetValue(dst, c);
			}
		}

		static object CopyEngineValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			if (v is System.Array) return ((System.Array)v).Clone();
			if (v is ICloneable && !(v is string)) return ((ICloneable)v).Clone();
			return v;
		}

		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject src = go ?? comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool toAsset = Engine.buildingAssets;
			Engine.BeginDefer();
			GameObject root;
			try
			{
				root = CloneTree(src, null, map, toAsset);
				root.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
				{
					Component s = p.Key as Component;
					if (s == null || s is Transform) continue;
					CopyFields(s, p.Value, map, 0, s.GetType().Assembly == engineAssembly);
					((Component)p.Value).AfterCopy((Component)s);
				}
				if (pos.HasValue) root.transform.position = pos.Value;
				else root.transform.position = src.transform.position;
				root.transform.rotation = rot.HasValue ? rot.Value : src.transform.rotation;
			}
			finally { Engine.EndDefer(); }
			return comp != null ? map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, bool toAsset)
		{
			bool saved = Engine.buildingAssets;
			Engine.buildingAssets = toAsset;
			GameObject g;
			try { g = new GameObject(src.name); }
			finally { Engine.buildingAssets = saved; }
			g.activeSelfFlag = src.activeSelfFlag;
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null)
			{
				g.transform.parentInternal = parent;
				parent.children.Add(g.transform);
			}
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(g);
				g.components.Add(n);
				map[c] = n;
				if (!g.isAsset) Engine.RegisterCloned(n);
			}
			foreach (Transform ch in src.transform.children.ToArray())
				if (!ch.destroyed) CloneTree(ch.gameObject, g.transform, map, toAsset);
			return g;
		}
	}
}
