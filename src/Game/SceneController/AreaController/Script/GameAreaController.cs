/*
 * Keeps one game area active at a time. Objects listed for the current area are switched on,
 * objects of the area left are switched off, and the camera controller is given the area's fixed
 * camera holder. SetupStartArea sets the initial state across all areas. Area is then called by
 * the area trigger colliders and acts only when the area actually changes. Both read
 * fixed_cam_pos, which each area's main collider writes in its Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GameAreaController : MonoBehaviour
{
	public SceneController_game sceneController;

	public int actual_area;

	public Transform actual_fixed_cam_holder;

	public GameArea[] areas;

	public float radio_signal_modifier;

	public int prev_area;

	private int i;

	private int j;

	public virtual void SetupStartArea(int area_n)
	{
		this.actual_area = area_n;
		this.actual_fixed_cam_holder = this.areas[area_n].fixed_cam_pos;
		this.sceneController.cameraController.ChangeFixedHolder(this.actual_fixed_cam_holder);
		if (Debug.isDebugBuild)
		{
			Debug.Log("GameAreaController.js    SetupStartArea(area_n : int) area_n :" + area_n);
		}
		// Every area but area_n is deactivated before area_n is activated, so an object listed in
		// several areas ends up active.
		this.j = 0;
		while (this.j < this.areas.Length)
		{
			if (this.j != area_n)
			{
				this.DeactivateObjects(this.j);
			}
			this.j++;
		}
		this.ActivateObjects(area_n);
	}

	public virtual void Area(int area_n, float signal_mod)
	{
		// Re-entering the current area's trigger does nothing. Only a real change swaps objects,
		// the radio signal modifier and the camera holder, and records prev_area.
		if (area_n != this.actual_area)
		{
			this.prev_area = this.actual_area;
			this.radio_signal_modifier = signal_mod;
			this.sceneController.radio_signal_modifier = signal_mod;
			this.actual_area = area_n;
			// Deactivating the old area before activating the new one means objects shared by both
			// areas stay active.
			this.DeactivateObjects(this.prev_area);
			this.ActivateObjects(this.actual_area);
			this.actual_fixed_cam_holder = this.areas[area_n].fixed_cam_pos;
			this.sceneController.cameraController.ChangeFixedHolder(this.actual_fixed_cam_holder);
			if (Debug.isDebugBuild)
			{
				Debug.Log("[GameAreaController.js]      player entered area : " + this.actual_area);
			}
		}
	}

	public virtual void ActivateObjects(int ar)
	{
		// Null stuff arrays and null entries are skipped. simple_disable objects stay active and
		// only receive a SimpleEnable message, which is ignored if nothing handles it.
		if (this.areas[ar].stuff != null)
		{
			for (this.i = 0; this.i < this.areas[ar].stuff.Length; this.i++)
			{
				if (this.areas[ar].stuff[this.i] != null)
				{
					this.areas[ar].stuff[this.i].SetActiveRecursively(true);
				}
			}
		}
		if (this.areas[ar].simple_disable != null)
		{
			for (this.i = 0; this.i < this.areas[ar].simple_disable.Length; this.i++)
			{
				this.areas[ar].simple_disable[this.i].SendMessage("SimpleEnable", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Mirror of ActivateObjects: stuff objects are switched off recursively and simple_disable
	/// objects get SimpleDisable.
	/// </summary>
	public virtual void DeactivateObjects(int ar)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("GameAreaController.js    DeactivateObjects() id : " + ar);
		}
		if (this.areas[ar].stuff != null)
		{
			for (this.i = 0; this.i < this.areas[ar].stuff.Length; this.i++)
			{
				if (this.areas[ar].stuff[this.i] != null)
				{
					this.areas[ar].stuff[this.i].SetActiveRecursively(false);
				}
			}
		}
		if (this.areas[ar].simple_disable != null)
		{
			for (this.i = 0; this.i < this.areas[ar].simple_disable.Length; this.i++)
			{
				this.areas[ar].simple_disable[this.i].SendMessage("SimpleDisable", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
