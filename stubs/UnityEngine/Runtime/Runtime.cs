// Stand-in for the Boo and UnityScript runtimes that the converted UnityScript files call:
// Boo.Lang.Runtime.RuntimeServices (dynamic +, ==, unboxing and coercion), UnityScript.Lang.Array
// (the dynamic array), UnityScript.Lang.Extensions (length) and UnityBuiltins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o) { return o is int || o is float || o is double || o is long || o is short || o is byte || o is uint || o is ulong || o is sbyte || o is ushort || o is decimal; }
		static string Str(object o)
		{
			if (o == null) return "";
			if (o is float) return ((float)o).ToString(CultureInfo.InvariantCulture);
			if (o is double) return ((double)o).ToString(CultureInfo.InvariantCulture);
			if (o is bool) return (bool)o ? "True" : "False";
			return Convert.ToString(o, CultureInfo.InvariantCulture);
		}

		// UnityScript's +: text joins, numbers add
		public static object op_Addition(object a, object b)
		{
			if (a is string || b is string || a is char || b is char) return Str(a) + Str(b);
			if (IsNumber(a) && IsNumber(b))
			{
				if (a is double || b is double) return Convert.ToDouble(a) + Convert.ToDouble(b);
				if (a is float || b is float) return Convert.ToSingle(a) + Convert.ToSingle(b);
				if (a is long || b is long) return Convert.ToInt64(a) + Convert.ToInt64(b);
				return Convert.ToInt32(a) + Convert.ToInt32(b);
			}
			if (a is UnityEngine.Vector3 && b is UnityEngine.Vector3) return (UnityEngine.Vector3)a + (UnityEngine.Vector3)b;
			return Str(a) + Str(b);
		}
		public static string op_Addition(string a, object b) { return a + Str(b); }
		public static string op_Addition(object a, string b) { return Str(a) + b; }
		public static string op_Addition(string a, string b) { return a + b; }

		public static bool EqualityOperator(object a, object b)
		{
			if (a == b) return true;
			if (a == null || b == null)
			{
				object o = a ?? b;
				if (o is UnityEngine.Object) return !(UnityEngine.Object)o;
				return false;
			}
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		public static int UnboxInt32(object o) { return o == null ? 0 : Convert.ToInt32(o, CultureInfo.InvariantCulture); }
		public static float UnboxSingle(object o) { return o == null ? 0 : Convert.ToSingle(o, CultureInfo.InvariantCulture); }
		public static double UnboxDouble(object o) { return o == null ? 0 : Convert.ToDouble(o, CultureInfo.InvariantCulture); }
		public static bool UnboxBoolean(object o) { return o != null && Convert.ToBoolean(o, CultureInfo.InvariantCulture); }
		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool) return (bool)o;
			if (o is UnityEngine.Object) return (UnityEngine.Object)o;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			if (o is string) return ((string)o).Length > 0;
			return true;
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return Str(value);
			if (IsNumber(value) && (toType.IsPrimitive || toType == typeof(decimal))) return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + toType.Name);
		}

		public static int NormalizeStringIndex(string s, int index) { return index < 0 ? s.Length + index : index; }
		public static int NormalizeArrayIndex(System.Array a, int index) { return index < 0 ? a.Length + index : index; }

		public static IEnumerator GetEnumerator(object o)
		{
			if (o == null) throw new ArgumentNullException("o");
			IEnumerable e = o as IEnumerable;
			if (e != null) return e.GetEnumerator();
			IEnumerator en = o as IEnumerator;
			if (en != null) return en;
			throw new ArgumentException(o.GetType().Name + " is not enumerable");
		}
	}
}

namespace Boo.Lang
{
	public static class Builtins
	{
		public static IEnumerable<int> range(int end) { for (int i = 0; i < end; i++) yield return i; }
		/// <summary>
		/// When begin is not below end this stub yields nothing (range(5, 2) is empty), unlike Boo,
		/// whose range counts down in that case (5, 4, 3).
		/// </summary>
		public static IEnumerable<int> range(int begin, int end) { for (int i = begin; i < end; i++) yield return i; }
	}
}

namespace UnityScript.Lang
{
	// UnityScript's Array: a list that grows and shrinks, and gives a typed built-in array.
	[Serializable]
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(int capacity) { }
		public Array(params object[] items) { foreach (object o in items) AddItems(o); }
		public Array(IEnumerable items) { if (items != null) foreach (object o in items) InnerList.Add(o); }
		void AddItems(object o)
		{
			if (o is IEnumerable && !(o is string)) foreach (object x in (IEnumerable)o) InnerList.Add(x);
			else InnerList.Add(o);
		}
		public object this[int index] { get { return InnerList[index]; } set { InnerList[index] = value; } }
		public int length
		{
			get { return InnerList.Count; }
			set
			{
				while (InnerList.Count > value) InnerList.RemoveAt(InnerList.Count - 1);
				while (InnerList.Count < value) InnerList.Add(null);
			}
		}
		public void Add(object value) { InnerList.Add(value); }
		public int Push(object value) { InnerList.Add(value); return InnerList.Count; }
		public int push(object value) { return Push(value); }
		public object Pop() { if (InnerList.Count == 0) return null; object o = InnerList[InnerList.Count - 1]; InnerList.RemoveAt(InnerList.Count - 1); return o; }
		public object Shift() { if (InnerList.Count == 0) return null; object o = InnerList[0]; InnerList.RemoveAt(0); return o; }
		public int Unshift(object value) { InnerList.Insert(0, value); return InnerList.Count; }
		public void Remove(object value) { InnerList.Remove(value); }
		public new void RemoveAt(int index) { InnerList.RemoveAt(index); }
		public void Splice(int index, int count) { for (int i = 0; i < count && index < InnerList.Count; i++) InnerList.RemoveAt(index); }
		public Array Concat(ICollection items) { Array a = new Array((IEnumerable)InnerList); foreach (object o in items) a.Add(o); return a; }
		public string Join(string sep)
		{
			List<string> l = new List<string>();
			foreach (object o in InnerList) l.Add(Convert.ToString(o, CultureInfo.InvariantCulture));
			return string.Join(sep, l);
		}
		public void Sort() { InnerList.Sort(); }
		public void Reverse() { InnerList.Reverse(); }
		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, InnerList.Count);
			for (int i = 0; i < InnerList.Count; i++) a.SetValue(InnerList[i], i);
			return a;
		}
		public override string ToString() { return Join(","); }
		public static implicit operator Array(System.Array a) { return new Array((IEnumerable)a); }
	}

	public static class Extensions
	{
		public static int get_length(this System.Array a) { return a.Length; }
		public static int get_length(this string s) { return s.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o) { return Boo.Lang.Runtime.RuntimeServices.GetEnumerator(o); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s)
		{
			int r;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r)) return r;
			float f;
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? (int)f : 0;
		}
		public static int parseInt(float f) { return (int)f; }
		public static float parseFloat(string s)
		{
			float f;
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
		}
	}
}
