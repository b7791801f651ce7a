/*
 * Manages one level-of-detail area bounded by this object's collider. FindObjects collects scene
 * objects inside the bounds whose name or layer lodController lists, and SetupDeviceObjs splits
 * them into one filtered list per device entry; FindCollidersToControl gathers non-trigger
 * colliders the same way. The show and hide methods act on the list at actual_device, toggling
 * whole GameObjects when go_ops is set and renderers otherwise, and switch controlled_colliders
 * with them. OnTriggerEnter reports the player to lodController and can pass a fixed camera holder
 * to the camera controller.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LodObj : MonoBehaviour
{
	public int id;

	/// <summary>
	/// Everything FindObjects matched; SetupDeviceObjs copies filtered subsets into lodDeviceInfo.
	/// </summary>
	public GameObject[] controlled_objs;

	public LodController lodController;

	public SceneController_game sceneController;

	/// <summary>
	/// One entry per lodController.lodInfos element; show and hide calls read only the entry at
	/// actual_device, which must be in range.
	/// </summary>
	public LodObjDeviceInfo[] lodDeviceInfo;

	public Camera main_cam;

	public GameObject fixed_camera_holder;

	public Vector3 fixed_camera_offset;

	public bool use_other_fixed_camera_pos;

	public int other_fixed_camera_id;

	/// <summary>
	/// True while shown; Activate, ActivateFast and Deactivate check it, but DeactivateFast runs
	/// regardless.
	/// </summary>
	public bool activated = true;

	/// <summary>
	/// When set, objects are toggled through GameObject active state; otherwise only their renderer
	/// is switched.
	/// </summary>
	public bool go_ops;

	public bool renderer_ops;

	public LayerMask adv_layer_mask;

	private UnityScript.Lang.Array tmp_sel;

	private UnityScript.Lang.Array tmp_objs;

	private Bounds bound_1;

	private bool selected;

	public int actual_device;

	private GameObject tmp_object;

	public Collider[] controlled_colliders;

	private RaycastHit hit;

	public LayerMask fixed_pos_mask;

	private int k;

	private LodObj tmp_cont;

	private int tmp_cnt;

	/// <summary>
	/// Loop counter kept as a field and shared by SetupDeviceObjs and the show and hide methods,
	/// coroutines included, so its value can change across a yield.
	/// </summary>
	private int i;

	private int j;

	/// <summary>
	/// Set while AdvancedEnable runs, so a second start exits at once.
	/// </summary>
	private bool adv_enabling;

	public virtual void FindObjects()
	{
		Debug.Log("LodObj  FindObjects");
		// Bounds is the collider's world-space axis-aligned box; only object pivots inside it
		// count, not their meshes.
		bound_1 = collider.bounds;
		tmp_objs = new UnityScript.Lang.Array();
		tmp_sel = new UnityScript.Lang.Array();
		GameObject[] all_objs = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		tmp_objs = new UnityScript.Lang.Array(all_objs);
		for (int i = 0; i < tmp_objs.length; i++)
		{
			selected = false;
			tmp_object = tmp_objs[i] as GameObject;
			if (bound_1.Contains(tmp_object.transform.position))
			{
				Debug.Log("LodObj  FindObjects  found obj in bounds  tmp_object.name = " + tmp_object.name + " tmp_object.layer = " + tmp_object.layer);
				for (int j = 0; j < lodController.lod_obj_names.Length; j++)
				{
					// Each matching name adds the object again, so a name listed twice yields a
					// duplicate; layers are tried only when no name matched.
					if (tmp_object.name == lodController.lod_obj_names[j])
					{
						tmp_sel.Add(tmp_objs[i]);
						selected = true;
					}
				}
				if (!selected)
				{
					for (int k = 0; k < lodController.lod_obj_layers.Length; k++)
					{
						if (tmp_object.layer == lodController.lod_obj_layers[k])
						{
							tmp_sel.Add(tmp_objs[i]);
							selected = true;
						}
					}
				}
			}
		}
		// Hides this area's own marker and makes its collider a trigger, which Unity needs to send
		// OnTriggerEnter.
		if (renderer != null)
		{
			renderer.enabled = false;
		}
		gameObject.collider.isTrigger = true;
		controlled_objs = new GameObject[tmp_sel.length];
		controlled_objs = (GameObject[])tmp_sel.ToBuiltin(typeof(GameObject));
		// Must follow filling controlled_objs, which SetupDeviceObjs reads.
		SetupDeviceObjs();
	}

	public virtual void FindCollidersToControl(int[] lm)
	{
		tmp_sel = new UnityScript.Lang.Array();
		bound_1 = collider.bounds;
		Collider[] colliders = (Collider[])UnityEngine.Object.FindObjectsOfType(typeof(Collider));
		for (int i = 0; i < colliders.Length; i++)
		{
			Collider coll = colliders[i];
			if (bound_1.Contains(coll.gameObject.transform.position) && !coll.isTrigger && CheckCollInclusion(coll.gameObject.layer, lm))
			{
				tmp_sel.Add(colliders[i]);
			}
		}
		controlled_colliders = (Collider[])tmp_sel.ToBuiltin(typeof(Collider));
	}

	/// <summary>
	/// Returns true only when coll_layer is absent from mask, so the lm layers are the ones left
	/// out; an empty mask includes every layer.
	/// </summary>
	public virtual bool CheckCollInclusion(int coll_layer, int[] mask)
	{
		for (int i = 0; i < mask.Length; i++)
		{
			if (coll_layer == mask[i])
			{
				return false;
			}
		}
		return true;
	}

	public virtual void SetupFixedCameraPos(GameObject hd_obj)
	{
		if (fixed_camera_holder != null)
		{
			// The old holder is destroyed first so repeated calls do not stack copies; if the ray
			// then misses, the area has none.
			UnityEngine.Object.DestroyImmediate(fixed_camera_holder);
		}
		// Example: origin at y 5 and ground at y 0 give a ray from y 1005 down to y 0, and the
		// holder sits at that hit point plus fixed_camera_offset.
		if (Physics.Raycast(transform.TransformPoint(0f, 0f, 0f) + new Vector3(0f, 1000f, 0f), -Vector3.up, out hit, 1000000f, fixed_pos_mask))
		{
			fixed_camera_holder = (GameObject)UnityEngine.Object.Instantiate(hd_obj);
			fixed_camera_holder.transform.position = hit.point + fixed_camera_offset;
			fixed_camera_holder.transform.parent = transform;
		}
		else
		{
			Debug.Log("LodObj   >>>>>> SetupFixedCameraPos()    id : " + id + "   no raycast hit !!!! ");
		}
	}

	public virtual void HideFixedCameraObj()
	{
		if (fixed_camera_holder != null && fixed_camera_holder.renderer != null)
		{
			fixed_camera_holder.renderer.enabled = false;
		}
		// The collider is destroyed, not disabled, so ShowFixedCameraObj restores only the
		// renderer.
		if (fixed_camera_holder != null && fixed_camera_holder.collider != null)
		{
			UnityEngine.Object.DestroyImmediate(fixed_camera_holder.collider);
		}
	}

	public virtual void ShowFixedCameraObj()
	{
		if (fixed_camera_holder != null && fixed_camera_holder.renderer != null)
		{
			fixed_camera_holder.renderer.enabled = true;
		}
	}

	public virtual void FindAirstrip()
	{
		bound_1 = collider.bounds;
		LandingStrip[] strips = (LandingStrip[])UnityEngine.Object.FindObjectsOfType(typeof(LandingStrip));
		for (int i = 0; i < strips.Length; i++)
		{
			if (bound_1.Contains(strips[i].gameObject.transform.position))
			{
				if (strips[i].fixedCameraPos != null)
				{
					// Needs an existing holder from a successful SetupFixedCameraPos; with several
					// enclosed strips the last one's position wins.
					fixed_camera_holder.transform.position = strips[i].fixedCameraPos.position;
				}
				strips[i].SetupLodArea(id);
			}
		}
	}

	public virtual void SetupDeviceObjs()
	{
		// Example: entry 1 excluding Tree, with objects Tree and Rock, gives entry 0 [Tree, Rock]
		// and entry 1 [Rock].
		lodDeviceInfo = new LodObjDeviceInfo[lodController.lodInfos.Length];
		for (i = 0; i < lodDeviceInfo.Length; i++)
		{
			UnityScript.Lang.Array kept_objs = new UnityScript.Lang.Array();
			for (j = 0; j < controlled_objs.Length; j++)
			{
				bool excluded = false;
				for (k = 0; k < lodController.lodInfos[i].excludedObjects_names.Length; k++)
				{
					if (controlled_objs[j].name == lodController.lodInfos[i].excludedObjects_names[k])
					{
						// This changes the shared scene object, so one excluded for any entry ends
						// inactive even where another entry keeps it.
						controlled_objs[j].SetActive(false);
						excluded = true;
					}
				}
				if (!excluded)
				{
					kept_objs.Add(controlled_objs[j]);
				}
			}
			lodDeviceInfo[i] = new LodObjDeviceInfo();
			lodDeviceInfo[i].controlled_objs = new GameObject[kept_objs.length];
			lodDeviceInfo[i].controlled_objs = (GameObject[])kept_objs.ToBuiltin(typeof(GameObject));
		}
	}

	public virtual void HandleColliders(bool status)
	{
		if (controlled_colliders == null)
		{
			return;
		}
		for (k = 0; k < controlled_colliders.Length; k++)
		{
			// Skips colliders destroyed since they were gathered.
			if (controlled_colliders[k] != null)
			{
				controlled_colliders[k].enabled = status;
			}
		}
	}

	public virtual void MyUpdate()
	{
		StartCoroutine(AdvancedEnable());
	}

	public virtual void OnEnable()
	{
		if (sceneController == null)
		{
			sceneController = ((SceneController_game)UnityEngine.Object.FindObjectOfType(typeof(SceneController_game)));
		}
		// Copied on every enable, so a device change on lodController applies here only at the
		// next OnEnable.
		actual_device = lodController.actual_device;
	}

	public virtual void OnDisable()
	{
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		// Only the scene's player trigger counts, and only after lodController has started.
		if (collision == sceneController.playerTrigger && lodController.started)
		{
			lodController.PlayerEnteredArea(id);
			if (lodController.handle_fixed_camera_pos)
			{
				SendCamPos();
			}
		}
	}

	public virtual void SendCamPos()
	{
		if (!use_other_fixed_camera_pos)
		{
			if (fixed_camera_holder != null)
			{
				sceneController.cameraController.ChangeFixedHolder(fixed_camera_holder.transform);
			}
		}
		else
		{
			// Borrows another area's holder by its index in lodAreas_obj; that area must have
			// placed one.
			tmp_cont = (LodObj)lodController.lodAreas_obj[other_fixed_camera_id].GetComponent(typeof(LodObj));
			sceneController.cameraController.ChangeFixedHolder(tmp_cont.fixed_camera_holder.transform);
		}
	}

	public virtual void ActivateFast()
	{
		if (!activated)
		{
			EnableRenderersFast();
			HandleColliders(true);
			activated = true;
		}
	}

	public virtual IEnumerator Activate(float tm)
	{
		// activated is set only after the wait, so the guard stops only later calls; colliders
		// return at once while objects reappear 0.1 s apart, the 20th about 1.9 s after the wait.
		if (!activated && lodController.started)
		{
			yield return new WaitForSeconds(tm);
			StartCoroutine(EnableRenderers());
			HandleColliders(true);
			activated = true;
		}
	}

	public virtual IEnumerator Deactivate(float tm)
	{
		if (activated)
		{
			// Same pattern at 0.08 s per object: the 20th object hides about 1.52 s after the
			// wait.
			yield return new WaitForSeconds(tm);
			StartCoroutine(DisableRenderers());
			HandleColliders(false);
			activated = false;
		}
	}

	public virtual void DeactivateFast()
	{
		HandleColliders(false);
		DisableRenderersFast();
		activated = false;
	}

	public virtual IEnumerator DisableRenderers()
	{
		tmp_cnt = 0;
		if (lodDeviceInfo == null || lodDeviceInfo.Length < 1)
		{
			yield break;
		}
		if (lodDeviceInfo[actual_device].controlled_objs == null || lodDeviceInfo[actual_device].controlled_objs.Length < 1)
		{
			yield break;
		}
		for (i = 0; i < lodDeviceInfo[actual_device].controlled_objs.Length; i++)
		{
			if (go_ops)
			{
				lodDeviceInfo[actual_device].controlled_objs[i].active = false;
			}
			else if (lodDeviceInfo[actual_device].controlled_objs[i].gameObject.renderer != null)
			{
				lodDeviceInfo[actual_device].controlled_objs[i].gameObject.renderer.enabled = false;
			}
			tmp_cnt++;
			yield return new WaitForSeconds(0.08f);
		}
	}

	public virtual IEnumerator AdvancedEnable()
	{
		if (adv_enabling)
		{
			yield break;
		}
		adv_enabling = true;
		Debug.Log("LodObj : " + id + " ADVANCED ENABLE ");
		for (j = 0; j < lodDeviceInfo[actual_device].controlled_objs.Length; j++)
		{
			// An inactive object comes back only when the line from it to main_cam hits something
			// in adv_layer_mask; the 0.05 s pause follows only such objects.
			if (Physics.Linecast(lodDeviceInfo[actual_device].controlled_objs[j].transform.position, main_cam.gameObject.transform.position, adv_layer_mask) && !lodDeviceInfo[actual_device].controlled_objs[j].gameObject.active)
			{
				if (go_ops)
				{
					lodDeviceInfo[actual_device].controlled_objs[j].gameObject.active = true;
				}
				else if (lodDeviceInfo[actual_device].controlled_objs[j].gameObject.renderer != null)
				{
					lodDeviceInfo[actual_device].controlled_objs[j].gameObject.renderer.enabled = true;
				}
				Debug.DrawLine(lodDeviceInfo[actual_device].controlled_objs[j].transform.position, main_cam.gameObject.transform.position, Color.green);
				yield return new WaitForSeconds(0.05f);
			}
		}
		adv_enabling = false;
	}

	public virtual void DisableRenderersFast()
	{
		if (lodDeviceInfo == null || lodDeviceInfo.Length < 1)
		{
			return;
		}
		if (lodDeviceInfo[actual_device].controlled_objs != null && lodDeviceInfo[actual_device].controlled_objs.Length >= 1)
		{
			for (i = 0; i < lodDeviceInfo[actual_device].controlled_objs.Length; i++)
			{
				if (go_ops)
				{
					lodDeviceInfo[actual_device].controlled_objs[i].gameObject.active = false;
				}
				else if (lodDeviceInfo[actual_device].controlled_objs[i].gameObject.renderer != null)
				{
					lodDeviceInfo[actual_device].controlled_objs[i].gameObject.renderer.enabled = false;
				}
			}
		}
	}

	public virtual IEnumerator EnableRenderers()
	{
		if (lodDeviceInfo == null || lodDeviceInfo.Length < 1)
		{
			yield break;
		}
		if (lodDeviceInfo[actual_device].controlled_objs == null || lodDeviceInfo[actual_device].controlled_objs.Length < 1)
		{
			yield break;
		}
		tmp_cnt = 0;
		for (i = 0; i < lodDeviceInfo[actual_device].controlled_objs.Length; i++)
		{
			if (go_ops)
			{
				lodDeviceInfo[actual_device].controlled_objs[i].active = true;
			}
			else if (lodDeviceInfo[actual_device].controlled_objs[i].renderer != null)
			{
				lodDeviceInfo[actual_device].controlled_objs[i].renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void EnableRenderersFast()
	{
		// Unlike the other show and hide methods, lodDeviceInfo is read unchecked here, so
		// SetupDeviceObjs must have run first.
		if (lodDeviceInfo[actual_device].controlled_objs != null && lodDeviceInfo[actual_device].controlled_objs.Length >= 1)
		{
			for (i = 0; i < lodDeviceInfo[actual_device].controlled_objs.Length; tmp_cnt++, i++)
			{
				if (go_ops)
				{
					lodDeviceInfo[actual_device].controlled_objs[i].gameObject.active = true;
				}
				else if (lodDeviceInfo[actual_device].controlled_objs[i].gameObject.renderer != null)
				{
					lodDeviceInfo[actual_device].controlled_objs[i].gameObject.renderer.enabled = true;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
