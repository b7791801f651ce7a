// The Player's helpers for building scene stand-ins in code: objects, texts, colliders, cameras
// and the GUI layer, placed as a scene file would hold them.
using System;
using UnityEngine;

namespace Player
{
	public static class Kit
	{
		public const int GuiLayer = 8, PlayerLayer = 10, PlayerSmoothedLayer = 11;

		public static GameObject Obj(string name, Transform parent, Vector3 localPos)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent;
				// Unity leaves a new object on layer 0 when it is parented; this stub copies the
				// parent's layer instead.
				go.layer = parent.gameObject.layer;
			}
			go.transform.localPosition = localPos;
			return go;
		}
		public static GameObject Obj(string name, Transform parent) { return Obj(name, parent, Vector3.zero); }
		public static GameObject Obj(string name) { return Obj(name, null, Vector3.zero); }

		public static TextMesh Text(string name, Transform parent, Vector3 localPos, string text)
		{
			TextMesh t = Obj(name, parent, localPos).AddComponent<TextMesh>();
			t.text = text;
			return t;
		}
		public static TextMesh Text(string name, Transform parent) { return Text(name, parent, Vector3.zero, ""); }

		// An object that can be touched or clicked: a box collider of the given size.
		public static GameObject Box(string name, Transform parent, Vector3 localPos, Vector3 size)
		{
			GameObject go = Obj(name, parent, localPos);
			go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		public static GameObject Trigger(string name, Transform parent, Vector3 localPos, Vector3 size)
		{
			GameObject go = Box(name, parent, localPos, size);
			go.collider.isTrigger = true;
			return go;
		}

		public static Renderer Mesh(GameObject go, Vector3 size)
		{
			Mesh m = new Mesh();
			m.name = go.name + "_mesh";
			Vector3 h = size * 0.5f;
			m.vertices = new Vector3[] { -h, h, new Vector3(-h.x, h.y, -h.z), new Vector3(h.x, -h.y, h.z) };
			go.AddComponent<MeshFilter>().sharedMesh = m;
			MeshRenderer r = go.AddComponent<MeshRenderer>();
			r.sharedMaterial = new Material((Shader)null) { name = go.name + "_mat" };
			return r;
		}

		public static Camera Cam(string name, Transform parent, Vector3 localPos, bool ortho, int cullingMask, float depth)
		{
			GameObject go = Obj(name, parent, localPos);
			Camera c = go.AddComponent<Camera>();
			c.orthographic = ortho;
			c.orthographicSize = 1;
			c.cullingMask = cullingMask;
			c.depth = depth;
			c.farClipPlane = ortho ? 50 : 3000;
			c.nearClipPlane = ortho ? 0.1f : 0.3f;
			return c;
		}

		public static AudioClip Clip(string name, float length)
		{
			// Unlike Unity, where an AudioClip's length is read-only and is set only by the clip's
			// sample data, this stub lets the clip be built with a name and length and no samples.
			return new AudioClip { name = name, length = length };
		}

		public static void SetLayer(GameObject go, int layer)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
		}
	}
}
