/*
 * Scrolls a material's main texture by offset units per second, wrapping both coordinates into the
 * range 0 to 1 so the stored offset stays small. Start falls back to this object's renderer and
 * its material when none are assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterFilterController : MonoBehaviour
{
	public float waterSpeed;

	public int selector;

	public Renderer this_renderer;

	public Material this_mat;

	public Vector2 offset;

	private Vector2 actualOffset;

	public virtual void Start()
	{
		if (!this_renderer)
		{
			this_renderer = renderer;
		}
		if (!this_mat && this_renderer)
		{
			this_mat = renderer.material;
		}
	}

	public virtual void LateUpdate()
	{
		actualOffset += offset * Time.deltaTime;
		actualOffset.x = Mathf.Repeat(actualOffset.x, 1f);
		actualOffset.y = Mathf.Repeat(actualOffset.y, 1f);
		this_mat.mainTextureOffset = actualOffset;
	}

	public virtual void Main()
	{
	}
}
