/*
 * Marks a trigger volume for one game area. When the scene's player trigger enters it, the area
 * controller is switched to area_n with this collider's signal_modifier. At Start, only the area's
 * main collider registers fixed_camera_holder as that area's fixed camera position and hides the
 * holder's renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class GameAreaCollider : MonoBehaviour
{
	public SceneController_game sceneController;

	public bool isMain;

	public int area_n;

	public float signal_modifier;

	public Transform fixed_camera_holder;

	private GameAreaCollider[] others;

	private int i;

	public virtual void Start()
	{
		this.sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		if (!this.isMain)
		{
			return;
		}
		this.sceneController.areaController.areas[this.area_n].fixed_cam_pos = this.fixed_camera_holder;
		this.fixed_camera_holder.gameObject.renderer.enabled = false;
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		// Only the exact collider held in sceneController.playerTrigger counts; any other collider
		// entering is ignored.
		if (collision == this.sceneController.playerTrigger)
		{
			this.sceneController.areaController.Area(this.area_n, this.signal_modifier);
		}
	}
}
