/*
 * Records reflected fields and properties for later inspection. VariableInfo copies a FieldInfo's
 * or PropertyInfo's metadata and reads the member's value from an instance. ObjectWithRefs pairs a
 * Unity object with text labels built from a set of VariableInfo entries.
 */
using UnityEngine;
using System;
using System.Reflection;

[Serializable]
public class ObjectWithRefs {
    public string name;
	public UnityEngine.Object target;
	public string[] props;
	
	/// <summary>
	/// With a null object, all fields keep their defaults.
	/// </summary>
	public ObjectWithRefs(UnityEngine.Object t, VariableInfo[] varRefs) {
		if (t != null) {
	    	name = t.GetType().Name;
	    	target = t;
	    	props = new string[varRefs.Length];
	    	for (int i=0; i<varRefs.Length; ++i)
				props[i] = varRefs[i].Name + "." + varRefs[i].DeclaringType + " (" + varRefs[i].VariableType + ")";
		}
	}
}

[Serializable]
public class VariableInfo {
    protected FieldInfo f;
    protected PropertyInfo p;
	
    public string Name;
    public Type VariableType;
    public Type DeclaringType;
    public bool IsPublic;
    public bool IsPrivate;
    public bool IsStatic;
    public bool IsClass;
	
	public VariableInfo(FieldInfo fi) {
		f = fi;
	    p = null;
		if (fi != null) {
		    Name = fi.Name;
		    VariableType = fi.FieldType;
		    DeclaringType = fi.DeclaringType;
		    IsPublic = fi.IsPublic;
		    IsPrivate = fi.IsPrivate;
		    IsStatic = fi.IsStatic;
		    IsClass = false;
		}
	}
	
    public VariableInfo(PropertyInfo pi) {
		f = null;
		p = pi;
		if (pi != null) {
		    Name = pi.Name;
		    VariableType = pi.PropertyType;
		    DeclaringType = pi.DeclaringType;
		    // Properties have no single access flag, so all flags are left false.
		    IsPublic = false;
		    IsPrivate = false;
		    IsStatic = false;
		    IsClass = false;
		}
	}
    
    public virtual object GetValue(object o) {
        if (o == null)
            return null;

		// A field is read first; properties are used only when no field was given.
		if (f != null)
			return f.GetValue(o);
	
	    if (p != null) {
			// Getter failures yield null rather than propagating. A UnityException also logs a
			// warning naming the object.
			try {
		    	return p.GetValue(o, null);
			}
			catch (System.ArgumentException) {
			}
			catch (UnityException) {
				Debug.LogWarning("Detached component: " + o);
			}
			catch (System.Exception) {
			}
		}
		return null;
    }

	public virtual void GetAttributes() {
	}
}
