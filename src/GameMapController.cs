/*
 * Runs an overview map with its own camera, opened by ShowMap and closed by HideMap. While the map
 * is shown, the main camera is disabled. Each frame, one finger pans the map camera and two
 * fingers pinch to change its height (actualDist). The camera is then kept inside x_limits and
 * z_limits, the culling mask is switched by height, and marker objects are rescaled with height.
 * Setup must supply the player transform before ShowMap, since it is used for the player marker
 * and for centring.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMapController : MonoBehaviour
{
	public Camera map_cam;

	public GameObject map_gui;

	public float standard_map_heigth;

	public ScalableObject[] scalable_objects;

	public LayerMask[] camera_culling_masks;

	public int maxLod_dist;

	public int actual_mask;

	public Transform trgt;

	public Transform trgt_display;

	public Transform player_pos;

	public float player_pos_y_offset;

	public Transform player_sign;

	public float mov_speed;

	public float zoom_speed;

	public UnityScript.Lang.Array tch;

	public Vector2[] tch_start_pos;

	public Vector2 x_limits;

	public Vector2 z_limits;

	public GameMapReferences mapReferences;

	public Camera mainCamera;

	public int active_touch;

	public float start_dist;

	public float actual_dist;

	private Touch touch;

	private Touch touch2;

	private Vector2 curDist;

	private Vector2 prevDist;

	private float delta;

	private float actualDist;

	public float maxDist;

	public float minDist;

	private Transform target;

	private Vector2 touchDeltaPosition;

	private float last_scale_dist;

	private int i;

	private float scale_1;

	private float scale_2;

	private float scale_3;

	private float scale_4;

	private float scale_5;

	public GameMapController()
	{
		// Default height above the centred target that CenterMap places the map camera at.
		this.standard_map_heigth = 4000;
		this.tch_start_pos = new Vector2[2];
	}

	public virtual void Setup(Transform pp)
	{
		this.player_pos = pp;
	}

	public virtual void SetTarget(Transform tg)
	{
		this.trgt = tg;
	}

	/// <summary>
	/// When mapReferences is set, its camera, markers and scalable objects replace the inspector
	/// values. The map GUI starts hidden.
	/// </summary>
	public virtual void Awake()
	{
		this.mainCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if (this.mapReferences != null)
		{
			this.map_gui = this.mapReferences.gameObject;
			this.player_sign = this.mapReferences.player_disp;
			this.trgt_display = this.mapReferences.target_disp;
			this.map_cam = this.mapReferences.map_cam;
			this.scalable_objects = this.mapReferences.scalableObjects;
		}
		this.tch = new UnityScript.Lang.Array();
		this.map_gui.SetActive(false);
	}

	/// <summary>
	/// Places the player marker at the player's position plus player_pos_y_offset along the
	/// player's local up, copying only the yaw. The target marker is shown at the target the same
	/// way only while a target is set.
	/// </summary>
	public virtual void UpdateMapPos()
	{
		this.player_sign.position = this.player_pos.position + this.player_pos.TransformDirection(0, this.player_pos_y_offset, 0);
		Vector3 eulerAngles = this.player_sign.eulerAngles;
		eulerAngles.y = this.player_pos.eulerAngles.y;
		this.player_sign.eulerAngles = eulerAngles;
		if (this.trgt != null)
		{
			this.trgt_display.gameObject.active = true;
			this.trgt_display.position = this.trgt.position + this.trgt.TransformDirection(0, this.player_pos_y_offset, 0);
		}
		else
		{
			this.trgt_display.gameObject.active = false;
		}
	}

	public virtual void CenterMap(Transform tgt)
	{
		// actualDist is synced to the camera's new world height so the next pinch zooms from
		// there.
		this.map_cam.gameObject.transform.position = tgt.position + new Vector3(0, this.standard_map_heigth, 0);
		this.actualDist = this.map_cam.gameObject.transform.position.y;
	}

	public virtual void Update()
	{
		if (Input.touchCount == 2)
		{
			this.touch = Input.GetTouch(0);
			this.touch2 = Input.GetTouch(1);
			if (this.touch.phase == TouchPhase.Moved && this.touch2.phase == TouchPhase.Moved)
			{
				this.curDist = this.touch.position - this.touch2.position;
				// Position of each finger one frame earlier, obtained by subtracting its
				// deltaPosition.
				this.prevDist = this.touch.position - this.touch.deltaPosition - (this.touch2.position - this.touch2.deltaPosition);
				this.delta = this.curDist.magnitude - this.prevDist.magnitude;
				// Example: fingers now 100 px apart, 90 px before, so delta is 10. With zoom_speed
				// 2 the height drops by 20 (spreading the fingers lowers the camera), clamped to
				// [minDist, maxDist].
				this.actualDist = Mathf.Clamp(this.actualDist + -this.delta * this.zoom_speed, this.minDist, this.maxDist);
				Vector3 position = this.map_cam.gameObject.transform.position;
				position.y = this.actualDist;
				this.map_cam.gameObject.transform.position = position;
			}
		}
		else if (Input.touchCount == 1)
		{
			this.touch = Input.GetTouch(0);
			if (this.touch.phase == TouchPhase.Moved)
			{
				this.touchDeltaPosition = this.touch.deltaPosition;
				// Moves the camera opposite to the finger in its own local axes, so the map
				// follows the drag.
				this.map_cam.gameObject.transform.Translate(-this.touchDeltaPosition.x * this.mov_speed, -this.touchDeltaPosition.y * this.mov_speed, 0f);
			}
		}
		// Below maxLod_dist mask 1 is used, at or above it mask 0. The actual_mask checks make
		// ChangeMask run only when crossing that height.
		if (this.camera_culling_masks != null && this.actualDist < this.maxLod_dist && this.actual_mask < 1)
		{
			this.ChangeMask(1);
		}
		else if (this.camera_culling_masks != null && this.actualDist >= this.maxLod_dist && this.actual_mask > 0)
		{
			this.ChangeMask(0);
		}
		if (this.scalable_objects != null)
		{
			this.ScaleObjects();
		}
		// x_limits and z_limits hold (min, max) for the camera's local x and z. They are applied
		// after panning each frame.
		if (this.map_cam.gameObject.transform.localPosition.x < this.x_limits.x)
		{
			Vector3 localPosition = this.map_cam.gameObject.transform.localPosition;
			localPosition.x = this.x_limits.x;
			this.map_cam.gameObject.transform.localPosition = localPosition;
		}
		else if (this.map_cam.gameObject.transform.localPosition.x > this.x_limits.y)
		{
			Vector3 localPosition = this.map_cam.gameObject.transform.localPosition;
			localPosition.x = this.x_limits.y;
			this.map_cam.gameObject.transform.localPosition = localPosition;
		}
		if (this.map_cam.gameObject.transform.localPosition.z < this.z_limits.x)
		{
			Vector3 localPosition = this.map_cam.gameObject.transform.localPosition;
			localPosition.z = this.z_limits.x;
			this.map_cam.gameObject.transform.localPosition = localPosition;
		}
		else if (this.map_cam.gameObject.transform.localPosition.z > this.z_limits.y)
		{
			Vector3 localPosition = this.map_cam.gameObject.transform.localPosition;
			localPosition.z = this.z_limits.y;
			this.map_cam.gameObject.transform.localPosition = localPosition;
		}
	}

	public virtual void ChangeMask(int lvl)
	{
		this.actual_mask = lvl;
		this.map_cam.cullingMask = this.camera_culling_masks[lvl];
	}

	public virtual void ShowMap()
	{
		this.map_gui.SetActive(true);
		this.map_cam.gameObject.SetActive(true);
		this.UpdateMapPos();
		// UpdateMapPos runs before centring so the markers are placed for the current player
		// position.
		this.CenterMap(this.player_pos);
		if (this.mainCamera != null)
		{
			this.mainCamera.enabled = false;
		}
	}

	public virtual void HideMap()
	{
		if (this.mainCamera != null)
		{
			this.mainCamera.enabled = true;
		}
		this.map_gui.SetActive(false);
		this.map_cam.gameObject.SetActive(false);
	}

	public virtual void ScaleObjects()
	{
		// Rescaling happens only after the height has moved more than 30 from the last rescale.
		// last_scale_dist starts at 0, so the first call rescales once the height exceeds 30.
		if (this.actualDist > this.last_scale_dist + 30 || this.actualDist < this.last_scale_dist - 30)
		{
			this.last_scale_dist = this.actualDist;
			this.scale_1 = this.maxDist - this.minDist;
			this.scale_2 = this.actualDist - this.minDist;
			this.scale_3 = this.scale_2 / this.scale_1;
			for (this.i = 0; this.i < this.scalable_objects.Length; this.i++)
			{
				this.scale_4 = this.scalable_objects[this.i].max_scale - this.scalable_objects[this.i].min_scale;
				// Linear interpolation by height. Example: minDist 500, maxDist 4500, actualDist
				// 2500 gives a fraction of 0.5. An object with min_scale 1 and max_scale 3 then
				// gets uniform scale 2.
				this.scale_5 = this.scalable_objects[this.i].min_scale + this.scale_4 * this.scale_3;
				this.scalable_objects[this.i].root_tr.localScale = new Vector3(this.scale_5, this.scale_5, this.scale_5);
			}
		}
	}
}
