using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Finds by reflection the loaded objects that hold references: to any object of a type, or to one given object.
// queryResources: look through everything loaded (Resources.FindObjectsOfTypeAll: assets, prefabs, inactive objects),
// otherwise only the active scene objects (Object.FindObjectsOfType).
// searchProps: read the public properties too, not only the fields.
public static class FrozenMemoryTools
{
	/// <summary>
	/// Any value that is an instance of refType counts as a reference.
	/// </summary>
	public static ObjectWithRefs[] FindObjectsOfTypeWithRefsToType(Type targetType, Type refType, bool queryResources, bool searchProps)
	{
		return FindObjectsWithRefs(targetType, refType, null, queryResources, searchProps);
	}

	public static ObjectWithRefs[] FindObjectsOfTypeWithRefsToObject(Type targetType, Object obj, bool queryResources, bool searchProps)
	{
		return FindObjectsWithRefs(targetType, null, obj, queryResources, searchProps);
	}

	static ObjectWithRefs[] FindObjectsWithRefs(Type targetType, Type refType, Object obj, bool queryResources, bool searchProps)
	{
		Object[] objs = queryResources ? Resources.FindObjectsOfTypeAll(targetType) : Object.FindObjectsOfType(targetType);
		List<ObjectWithRefs> res = new List<ObjectWithRefs>();
		for (int i = 0; i < objs.Length; ++i)
		{
			List<VariableInfo> refs = new List<VariableInfo>();
			// Variables come from each object's runtime type, so subclass fields are included.
			foreach (VariableInfo v in GetVariables(objs[i].GetType(), searchProps))
				if (Refers(v.GetValue(objs[i]), objs[i], refType, obj))
					refs.Add(v);
			// Only objects with at least one matching variable are returned. When nothing matches,
			// the result is an empty array.
			if (refs.Count > 0)
				res.Add(new ObjectWithRefs(objs[i], refs.ToArray()));
		}
		return res.ToArray();
	}

	// The fields the scripts declare (the engine's own classes keep theirs on the native side, as in Unity),
	// and with searchProps the readable public properties, the engine's included, but for the getters that would
	// give the object its own copy of its asset (renderer.material(s), meshFilter.mesh, collider.material).
	static List<VariableInfo> GetVariables(Type t, bool searchProps)
	{
		List<VariableInfo> vars = new List<VariableInfo>();
		// DeclaredOnly on every base type up to the engine's assembly finds each private base
		// field once, and inherited fields are not counted twice.
		for (Type bt = t; bt != null && bt.Assembly != typeof(Object).Assembly; bt = bt.BaseType)
			foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				vars.Add(new VariableInfo(f));
		if (searchProps)
			foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
				if (p.CanRead && p.GetIndexParameters().Length == 0 && !((p.Name == "material" || p.Name == "materials" || p.Name == "mesh")
					&& (typeof(Renderer).IsAssignableFrom(t) || typeof(MeshFilter).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t))))
					vars.Add(new VariableInfo(p));
		return vars;
	}

	// A value refers when it is the object (or an object of refType), or is an array of references holding one.
	// An object pointing at itself (transform.transform, gameObject.gameObject) is no reference to find.
	static bool Refers(object value, Object owner, Type refType, Object obj)
	{
		System.Array a = value as System.Array;
		// Arrays of value types cannot hold object references and are skipped. Other arrays are
		// searched element by element, nested arrays included. Other collections are compared as a
		// whole.
		if (a != null && !a.GetType().GetElementType().IsValueType)
		{
			foreach (object e in a)
				if (Refers(e, owner, refType, obj))
					return true;
			return false;
		}
		if (value == null || value == (object) owner)
			return false;
		// When obj is given, refType is ignored and only reference identity counts.
		if (obj != null)
			return value == (object) obj;
		return refType.IsInstanceOfType(value);
	}
}
