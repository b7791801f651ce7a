/*
 * Runs a vehicle's weapons: it keeps the selected Weapon entry, places an aiming pointer object in
 * the world each frame, and fires guns or drops bombs. Update chooses a gun path (forward raycast
 * from main_origin, pointer placed at the hit or at a fixed distance, then Fire) or a bomb path
 * (BombPointer predicts the impact point, FireBomb releases the attached bomb, and a timer or
 * water refills it). Ammo counts live in the Weapon entries, fire_rate_calc throttles every shot,
 * and UpdateGui pushes ammo or water status to the scene GUI. Clicks or touches on LockableTarget
 * objects add a lock marker and aim the turrets. EnableWeapon must run before Update does
 * anything, because it creates the pointer and sets weapon_active; Crash stops all of it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;

[Serializable]
public class WeaponController : MonoBehaviour
{
	private ShotInfo[] shots;

	public bool debug;

	public Transform main_origin;

	public Transform main_bomb_origin;

	public Rigidbody main_rigidbody;

	public Transform[] gun_holders;

	public Transform[] bomb_holders;

	public TurretController[] turrets;

	public bool touch_target_lock;

	public Transform actual_touch_target;

	public Transform prev_touch_target;

	public GameObject target_lock_prefab;

	public GameObject target_lock_obj;

	public bool canChangeWeapon;

	public bool advancedBombPointer;

	public AudioSource shotAudio;

	public AudioSource other_audio;

	public AudioClip lock_sound;

	public Weapon[] weapons;

	public float pointer_fix_dist;

	public GameObject pointer_prefab;

	public GameObject active_pointer;

	public MeshFilter active_pointer_mesh;

	public Mesh pointer_green;

	public Mesh pointer_red;

	public Mesh pointer_red2;

	public float pointer_smooth;

	public int player_index;

	public bool weapon_active;

	public int current_weapon;

	public FireButton fire_button_1;

	public FireButton fire_button_2;

	public AutoFireButton autoFire_button;

	public bool firing;

	public bool allowChinaControllerAutoFire;

	public int debug_weapon;

	/// <summary>
	/// Output of the forward aiming raycast in Update; FixedPointerHit2 reads it.
	/// </summary>
	private RaycastHit hit;

	/// <summary>
	/// Filled by ShootRaycast when a shot is fired and read again 0.1 s later to deliver damage.
	/// </summary>
	private RaycastHit hit2;

	/// <summary>
	/// Copy of the bomb origin made once in EnableWeapon; BombPointer moves it to the origin's
	/// position and heading and uses it as the reference frame for the bomb pointer.
	/// </summary>
	private GameObject cloned_bomb_pos;

	public SceneController_game sceneController;

	public Camera mainCamera;

	private PointerInfo pointerInfo;

	public bool multiplayer_on;

	public bool isRemote;

	private bool autoFire_status;

	private Vector3 bomb_vector;

	public LayerMask layerMask;

	private Ray ray;

	private TargetLockG target_lock_controller;

	/// <summary>
	/// Loop counter shared by the turret loops in TurretsSetup, UpdateTurrets and
	/// DisableTurretTarget.
	/// </summary>
	private int k;

	/// <summary>
	/// SmoothDamp velocity state shared by all pointer-placement methods, so pointer motion stays
	/// continuous when Update switches between them.
	/// </summary>
	private Vector3 velocity;

	private Vector3 wanted_point_pos;

	private Quaternion wanted_point_rot;

	/// <summary>
	/// Index of the pointer variant last passed to PointerInfo.ActivatePointer; PointerHandle
	/// compares against it.
	/// </summary>
	private int curr_pointer;

	public float dist_log;

	public string trgt_tag;

	private Vector3 wanted_point_pos_work;

	private Quaternion wanted_point_rot_work;

	private Quaternion bomb_pointer_rot;

	private float vd;

	private float hd;

	private float ld;

	private float sp1;

	private float t1;

	private RaycastHit hit3;

	private RaycastHit hit4;

	public Vector3 hit_point_d;

	public float max_vd;

	public float max_pointer_size;

	public float min_pointer_size;

	private Vector2 v2_speed;

	public Vector3 local_speed;

	private float pointer_scale;

	public float grav_mult;

	private float blink_start_time;

	private Damage tmp_dmg;

	public float blink_time;

	private string tmp_str;

	/// <summary>
	/// Time.time before which no further shot or bomb drop is accepted.
	/// </summary>
	private float fire_rate_calc;

	private GameObject actual_bullet;

	private int burst_shooted;

	private float nextBurst_shotTime;

	private int j;

	/// <summary>
	/// Water units collected while the water bomb is empty; FireBomb resets it to zero.
	/// </summary>
	private int loaded_water;

	private int req_water;

	public bool watered;

	/// <summary>
	/// Earliest Time.time at which Watered may add the next water unit.
	/// </summary>
	private float water_time;

	public string waterTank_txt;

	public string full_txt;

	public string filling_txt;

	public string empty_txt;

	public string ammo_txt;

	public bool crashed;

	/// <summary>
	/// Defaults only; Unity replaces the public serialized fields with the values set on the
	/// component.
	/// </summary>
	public WeaponController()
	{
		pointer_smooth = 1f;
		allowChinaControllerAutoFire = true;
		bomb_vector = new Vector3(0f, -1f, 1f);
		velocity = Vector3.zero;
		trgt_tag = "Target";
		max_vd = 80f;
		max_pointer_size = 12f;
		min_pointer_size = 0.7f;
		grav_mult = 1f;
		blink_time = 0.5f;
		req_water = 15;
		waterTank_txt = "WATER TANK : ";
		full_txt = "FULL";
		filling_txt = "FILLING";
		empty_txt = "EMPTY";
		ammo_txt = "AMMO : ";
	}

	/// <summary>
	/// Coroutine: polls once per frame until the scene controller reports start1, then adds a
	/// linear-rolloff AudioSource for lock sounds and registers with the InputController.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// BombPointer divides by 9.81 * grav_mult, so a zero multiplier is replaced with 1.
		if (grav_mult == 0f)
		{
			grav_mult = 1f;
		}
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		while (!sceneController.start1)
		{
			yield return null;
		}
		other_audio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		other_audio.rolloffMode = AudioRolloffMode.Linear;
		InputControllerSetup();
		// Only in combat mode with debug set does the controller arm itself with debug_weapon;
		// otherwise this method enables no weapon. EnableWeapon precedes Setup because Setup reads
		// the current weapon's autoFire flag.
		if (sceneController.combat_mode && debug)
		{
			EnableWeapon(debug_weapon);
			Setup();
			TurretsSetup();
			mainCamera = GameObject.Find("Main Camera").camera;
		}
	}

	public virtual void OnLevelWasLoaded()
	{
		InputControllerSetup();
	}

	/// <summary>
	/// Re-run on every level load so a newly loaded InputController gets this controller.
	/// </summary>
	public virtual void InputControllerSetup()
	{
		InputController inputController = (InputController)UnityEngine.Object.FindObjectOfType(typeof(InputController));
		if (inputController)
		{
			inputController.WeaponSetup(this);
		}
	}

	/// <summary>
	/// Starts each turret's MainSetup coroutine on this behaviour, so those coroutines stop if this
	/// component is disabled or destroyed.
	/// </summary>
	public virtual void TurretsSetup()
	{
		if (turrets != null && Extensions.get_length((Array)turrets) > 0)
		{
			for (k = 0; k < Extensions.get_length((Array)turrets); k++)
			{
				StartCoroutine_Auto(turrets[k].MainSetup());
			}
		}
	}

	public virtual void SetupPlayer(int id)
	{
		player_index = id;
	}

	public virtual void SetupMultiplayer(bool on, bool isRem)
	{
		multiplayer_on = on;
		isRemote = isRem;
	}

	public virtual void SetupBody(Rigidbody body)
	{
		main_rigidbody = body;
	}

	/// <summary>
	/// Finds the GUI buttons by their scene names and hands each one this controller. The auto-fire
	/// button is wired only when the current weapon has autoFire, so current_weapon must be set
	/// first.
	/// </summary>
	public virtual void Setup()
	{
		fire_button_1 = (FireButton)GameObject.Find("FireButton_1").GetComponent(typeof(FireButton));
		fire_button_2 = (FireButton)GameObject.Find("FireButton_2").GetComponent(typeof(FireButton));
		if (weapons[current_weapon].autoFire)
		{
			autoFire_button = (AutoFireButton)GameObject.Find("AutoFireButton_1").GetComponent(typeof(AutoFireButton));
			autoFire_button.Setup((WeaponController)gameObject.GetComponent(typeof(WeaponController)));
		}
		fire_button_1.Setup((WeaponController)gameObject.GetComponent(typeof(WeaponController)));
		fire_button_2.Setup((WeaponController)gameObject.GetComponent(typeof(WeaponController)));
	}

	/// <summary>
	/// Replaces the pointer immediately, so at most one pointer exists, then sets current_weapon.
	/// The new pointer is turned 180 degrees about y and scaled by 5.
	/// </summary>
	public virtual void EnableWeapon(int weapon)
	{
		if (active_pointer)
		{
			UnityEngine.Object.DestroyImmediate(active_pointer);
		}
		current_weapon = weapon;
		if (weapons[current_weapon].autoFire)
		{
			sceneController.main_gui.ActivateAutoFireButtons();
		}
		active_pointer = (GameObject)UnityEngine.Object.Instantiate(pointer_prefab);
		pointerInfo = (PointerInfo)active_pointer.GetComponent(typeof(PointerInfo));
		PointerHandle(0);
		Vector3 localEulerAngles = active_pointer.transform.localEulerAngles;
		localEulerAngles.y = 180;
		active_pointer.transform.localEulerAngles = localEulerAngles;
		active_pointer.transform.localScale = new Vector3(5f, 5f, 5f);
		// Bomb weapons get a follow-camera message, the bomb-origin clone that BombPointer needs,
		// and a first bomb attached to the vehicle.
		if (weapons[current_weapon].isBomb)
		{
			gameObject.SendMessage("SetFollowCam", 1, SendMessageOptions.DontRequireReceiver);
			if (!cloned_bomb_pos)
			{
				cloned_bomb_pos = (GameObject)UnityEngine.Object.Instantiate(main_bomb_origin.gameObject, main_bomb_origin.position, main_bomb_origin.rotation);
			}
			if (weapons[current_weapon].isWater)
			{
				LoadWaterBomb();
			}
			else
			{
				LoadBomb();
			}
		}
		UpdateGui();
		sceneController.main_gui.UpdateInfo(2, weapons[current_weapon].weapon_name, string.Empty, true);
		// Enables the per-frame logic in Update.
		weapon_active = true;
	}

	/// <summary>
	/// Toggles auto-fire and returns the new state; firing mirrors it, so Update calls Fire or
	/// FireBomb every frame while it is on.
	/// </summary>
	public virtual bool AutoFire()
	{
		if (autoFire_status)
		{
			autoFire_status = false;
			firing = false;
		}
		else
		{
			autoFire_status = true;
			firing = true;
		}
		return autoFire_status;
	}

	public virtual void Update()
	{
		// After Crash nothing here runs.
		if (crashed)
		{
			return;
		}
		if (weapon_active)
		{
			if (touch_target_lock)
			{
				TouchTargetCheck();
			}
			// When the weapon handles fire buttons, the GUI buttons are switched off once ammo
			// reaches 0 and back on when ammo returns. The fire_button_status check makes each
			// switch happen only on a change of state.
			if (weapons[current_weapon].bullets <= 0 && weapons[current_weapon].handleFireButtons && sceneController.main_gui.fire_button_status)
			{
				sceneController.main_gui.FireButtonsOff();
				firing = false;
			}
			else if (weapons[current_weapon].bullets > 0 && weapons[current_weapon].handleFireButtons && !sceneController.main_gui.fire_button_status)
			{
				sceneController.main_gui.FireButtonsOn();
			}
			if (!weapons[current_weapon].isBomb)
			{
				if (!Physics.Raycast(main_origin.position, main_origin.TransformDirection(Vector3.forward), out hit, weapons[current_weapon].range, layerMask))
				{
					FixedPointer();
				}
				else
				{
					Physics.Raycast(main_origin.position, main_origin.TransformDirection(Vector3.forward), out hit, weapons[current_weapon].range, layerMask);
					FixedPointerHit2(hit);
					if (Debug.isDebugBuild)
					{
						Debug.DrawRay(main_origin.position, main_origin.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
					}
				}
				// Both the firing flag and the MainFire axis may call Fire in one frame. After the
				// first shot fire_rate_calc is at least Time.time, so the second call fires
				// nothing.
				if (firing)
				{
					Fire();
				}
				// In control mode 2 a positive MainFire axis fires directly, without the GUI
				// buttons.
				if (sceneController.inputController.control_mode == 2 && !(Input.GetAxis("MainFire") <= 0f))
				{
					Fire();
				}
			}
			else
			{
				if (!Physics.Raycast(main_bomb_origin.position, main_bomb_origin.TransformDirection(-Vector3.forward), out hit, weapons[current_weapon].range, layerMask))
				{
					BombPointer();
				}
				else
				{
					BombPointer();
				}
				if (firing)
				{
					FireBomb();
				}
				if (sceneController.inputController.control_mode == 2 && !(Input.GetAxis("MainFire") <= 0f))
				{
					FireBomb();
				}
			}
		}
	}

	/// <summary>
	/// Mouse clicks cast up to 1000 units and touches up to 600; only hits tagged LockableTarget
	/// are locked. Each lock plays the lock sound, moves the marker and retargets every turret.
	/// </summary>
	public virtual void TouchTargetCheck()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			Debug.Log("WeaponController       TouchTargetCheck()       Input.GetButtonDown(Fire1)  ");
			ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay(ray.origin, ray.direction * 600f, Color.yellow);
			if (Physics.Raycast(ray, out hit4, 1000f, layerMask))
			{
				Debug.Log(RuntimeServices.op_Addition("WeaponController       TouchTargetCheck()       if (Physics.Raycast(ray, hit4, 600,layerMask))  hit name =    ", hit4.transform.gameObject.name));
				if (hit4.transform.gameObject.CompareTag("LockableTarget"))
				{
					if (lock_sound && other_audio)
					{
						other_audio.PlayOneShot(lock_sound);
					}
					actual_touch_target = hit4.transform;
					UpdateLockedTarget(actual_touch_target);
					UpdateTurrets(actual_touch_target);
				}
			}
		}
		Touch[] touches = Input.touches;
		// Only touches in their Began phase count, so a finger held down locks once.
		for (int i = 0; i < touches.Length; i++)
		{
			if (touches[i].phase != TouchPhase.Began)
			{
				continue;
			}
			ray = mainCamera.ScreenPointToRay(touches[i].position);
			if (Physics.Raycast(ray, out hit4, 600f, layerMask) && hit4.transform.gameObject.CompareTag("LockableTarget"))
			{
				actual_touch_target = hit4.transform;
				if (lock_sound)
				{
					other_audio.PlayOneShot(lock_sound);
				}
				UpdateLockedTarget(actual_touch_target);
				UpdateTurrets(actual_touch_target);
			}
		}
	}

	/// <summary>
	/// Ignored unless tr is the current target. Removes the marker and clears every turret's
	/// target.
	/// </summary>
	public virtual void UnlockTarget(Transform tr)
	{
		if (tr == actual_touch_target)
		{
			prev_touch_target = tr;
			if (target_lock_obj)
			{
				UnityEngine.Object.Destroy(target_lock_obj);
			}
			DisableTurretTarget();
		}
	}

	/// <summary>
	/// Rebuilds the marker only when the target changes. The marker is parented to the target so it
	/// follows it and is destroyed with it.
	/// </summary>
	public virtual void UpdateLockedTarget(Transform trgt)
	{
		if (trgt != prev_touch_target)
		{
			prev_touch_target = trgt;
			if (target_lock_obj)
			{
				UnityEngine.Object.Destroy(target_lock_obj);
			}
			target_lock_obj = (GameObject)UnityEngine.Object.Instantiate(target_lock_prefab, trgt.position, Quaternion.identity);
			target_lock_obj.transform.parent = trgt;
			target_lock_controller = (TargetLockG)target_lock_obj.GetComponent(typeof(TargetLockG));
			target_lock_controller.Setup(mainCamera.transform, trgt);
		}
	}

	public virtual void UpdateTurrets(Transform trgt)
	{
		if (turrets != null && Extensions.get_length((Array)turrets) > 0)
		{
			for (k = 0; k < Extensions.get_length((Array)turrets); k++)
			{
				turrets[k].target = trgt;
			}
		}
	}

	public virtual void DisableTurretTarget()
	{
		if (turrets != null && Extensions.get_length((Array)turrets) > 0)
		{
			for (k = 0; k < Extensions.get_length((Array)turrets); k++)
			{
				turrets[k].target = null;
			}
		}
	}

	/// <summary>
	/// Calls ActivatePointer only when the variant differs from curr_pointer, so repeated per-frame
	/// calls cost nothing.
	/// </summary>
	public virtual void PointerHandle(int pt)
	{
		if (pt != curr_pointer)
		{
			curr_pointer = pt;
			pointerInfo.ActivatePointer(curr_pointer);
		}
	}

	/// <summary>
	/// With no hit in range, the pointer eases toward a point pointer_fix_dist * 6 ahead of
	/// main_origin. SmoothDamp uses Time.deltaTime * pointer_smooth as its smooth time, and Slerp
	/// uses twelve times that as its blend factor.
	/// </summary>
	public virtual void FixedPointer()
	{
		if (!crashed)
		{
			PointerHandle(0);
			wanted_point_pos = main_origin.TransformPoint(0f, 0f, pointer_fix_dist * 6f);
			active_pointer.transform.position = Vector3.SmoothDamp(active_pointer.transform.position, wanted_point_pos, ref velocity, Time.deltaTime * pointer_smooth);
			active_pointer.transform.rotation = Quaternion.Slerp(active_pointer.transform.rotation, main_origin.rotation, Time.deltaTime * pointer_smooth * 12f);
		}
	}

	public virtual void FixedPointerHit(RaycastHit hit2)
	{
		if (hit2.distance < pointer_fix_dist && (hit2.collider.gameObject.CompareTag("Scenario") || hit2.collider.gameObject.CompareTag("Target")))
		{
			wanted_point_pos = main_origin.TransformPoint(0f, 0f, hit2.distance);
			active_pointer.transform.position = Vector3.SmoothDamp(active_pointer.transform.position, wanted_point_pos, ref velocity, Time.deltaTime * pointer_smooth);
			active_pointer.transform.rotation = Quaternion.Slerp(active_pointer.transform.rotation, main_origin.rotation, Time.deltaTime * pointer_smooth * 12f);
		}
		else
		{
			wanted_point_pos = main_origin.TransformPoint(0f, 0f, hit2.distance);
			active_pointer.transform.position = Vector3.SmoothDamp(active_pointer.transform.position, wanted_point_pos, ref velocity, Time.deltaTime * pointer_smooth);
			active_pointer.transform.rotation = Quaternion.Slerp(active_pointer.transform.rotation, main_origin.rotation, Time.deltaTime * pointer_smooth * 12f);
		}
	}

	/// <summary>
	/// Puts the pointer at the hit distance, 0.7 units above the aim line in main_origin space, and
	/// records the distance in dist_log. Variant 2 is shown when the hit collider's tag equals
	/// trgt_tag, and variant 0 otherwise.
	/// </summary>
	public virtual void FixedPointerHit2(RaycastHit hit2)
	{
		wanted_point_pos = main_origin.TransformPoint(0f, 0.7f, hit2.distance);
		dist_log = hit2.distance;
		active_pointer.transform.position = Vector3.SmoothDamp(active_pointer.transform.position, wanted_point_pos, ref velocity, Time.deltaTime * pointer_smooth);
		active_pointer.transform.rotation = Quaternion.Slerp(active_pointer.transform.rotation, main_origin.rotation, Time.deltaTime * pointer_smooth * 12f);
		if (hit2.collider.gameObject.tag == trgt_tag)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("[Weapon Controller]   hit.collider.gameObject.CompareTag() TARGET ");
			}
			PointerHandle(2);
		}
		else
		{
			PointerHandle(0);
		}
	}

	public virtual void SetGravMult(float vl)
	{
		grav_mult = vl;
	}

	/// <summary>
	/// The clone copies only the bomb origin's y rotation, so its frame follows heading changes
	/// while keeping the tilt it had when it was created.
	/// </summary>
	public virtual void BombPointer()
	{
		if (crashed)
		{
			return;
		}
		cloned_bomb_pos.transform.position = main_bomb_origin.position;
		Vector3 eulerAngles = cloned_bomb_pos.transform.eulerAngles;
		eulerAngles.y = main_bomb_origin.eulerAngles.y;
		cloned_bomb_pos.transform.eulerAngles = eulerAngles;
		// Simple mode places the pointer a fixed offset down and ahead in the clone's frame, at
		// (0, -d/3, d/3) with d = pointer_fix_dist.
		if (!advancedBombPointer)
		{
			wanted_point_pos_work = new Vector3(main_bomb_origin.position.x, main_bomb_origin.position.y - pointer_fix_dist, main_bomb_origin.position.z);
			wanted_point_rot_work = main_bomb_origin.rotation;
			wanted_point_rot_work.x = 0f;
			wanted_point_rot_work.z = 0f;
			wanted_point_pos = cloned_bomb_pos.transform.TransformPoint(0f, -pointer_fix_dist / 3f, pointer_fix_dist / 3f);
			active_pointer.transform.position = Vector3.SmoothDamp(active_pointer.transform.position, wanted_point_pos, ref velocity, Time.deltaTime * pointer_smooth);
			active_pointer.transform.rotation = Quaternion.Slerp(active_pointer.transform.rotation, main_bomb_origin.rotation, Time.deltaTime * pointer_smooth * 12f);
		}
		else if (Physics.Raycast(main_bomb_origin.position, -transform.up, out hit3, weapons[current_weapon].range, layerMask))
		{
			// Fall from rest: impact speed sqrt(2 g h), fall time speed / g, plus a 0.2 s margin.
			// Example: vd = 20, grav_mult = 1 gives sp1 ≈ 19.81 and t1 ≈ 2.22 s.
			vd = hit3.distance;
			sp1 = Mathf.Sqrt(2f * vd * (9.81f * grav_mult));
			t1 = sp1 / (9.81f * grav_mult) + 0.2f;
			local_speed = main_bomb_origin.InverseTransformDirection(main_rigidbody.velocity);
			// Forward and vertical local speed times fall time gives the forward drift, and
			// lateral speed times fall time gives the side drift. Example: local z = 30, y = 0, t1
			// = 2.22 gives hd ≈ 66.6.
			hd = (local_speed.z + local_speed.y) * t1;
			ld = local_speed.x * t1;
			hit_point_d = cloned_bomb_pos.transform.position + cloned_bomb_pos.transform.TransformDirection(ld, -vd, hd);
			// The linecast stops the pointer at the first obstacle along the predicted path.
			if (Physics.Linecast(cloned_bomb_pos.transform.position, hit_point_d, out hit4, layerMask))
			{
				wanted_point_pos_work = hit4.point;
			}
			else
			{
				wanted_point_pos_work = hit_point_d;
			}
			// The pointer grows linearly with height up to max_vd and stays at max_pointer_size
			// above it. Example: vd = 40, max_vd = 80, max size 12 gives scale 6.
			if (vd >= max_vd)
			{
				pointer_scale = max_pointer_size;
				active_pointer.transform.localScale = new Vector3(pointer_scale, pointer_scale, pointer_scale);
			}
			else
			{
				pointer_scale = max_pointer_size * (vd / max_vd);
				active_pointer.transform.localScale = new Vector3(pointer_scale, pointer_scale, pointer_scale);
			}
			active_pointer.transform.position = Vector3.SmoothDamp(active_pointer.transform.position, wanted_point_pos_work, ref velocity, Time.deltaTime * pointer_smooth);
			active_pointer.transform.rotation = Quaternion.Slerp(active_pointer.transform.rotation, main_bomb_origin.rotation, Time.deltaTime * pointer_smooth * 12f);
		}
	}

	/// <summary>
	/// Coroutine: when the last blink is at least blink_time old, shows pointer_red, then
	/// pointer_red2 after half of blink_time.
	/// </summary>
	public virtual IEnumerator TargetEngaged(RaycastHit hit)
	{
		if (!(Time.time <= blink_start_time + blink_time))
		{
			blink_start_time = Time.time;
			active_pointer_mesh.mesh = pointer_red;
			yield return new WaitForSeconds(blink_time / 2f);
			active_pointer_mesh.mesh = pointer_red2;
		}
	}

	public virtual void Fire()
	{
		if (crashed)
		{
			return;
		}
		// Time.time must be past fire_rate_calc. Example: fire_ratio 0.2 at t = 10 blocks shots
		// until after t = 10.2. Ammo is checked once here; each shot in a burst decrements bullets
		// itself.
		if (weapons[current_weapon].bullets > 0 && !(Time.time <= fire_rate_calc))
		{
			fire_rate_calc = Time.time + weapons[current_weapon].fire_ratio;
			if (!weapons[current_weapon].burstMode && weapons[current_weapon].isRigid_bullet)
			{
				ShootRigidBullet();
			}
			else if (weapons[current_weapon].burstMode)
			{
				StartCoroutine(ShootBurst());
			}
			else
			{
				StartCoroutine_Auto(ShootRaycast());
			}
			if (sceneController.multiplayerOn)
			{
				// Tells peers about the shot as "SimpleShot#<player_index>#<current_weapon>", for
				// example "SimpleShot#1#3".
				tmp_str = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("SimpleShot", "#"), player_index), "#"), current_weapon);
				sceneController.multiplayerController.SendReliableData(tmp_str);
			}
		}
		UpdateGui();
	}

	/// <summary>
	/// Fires burst_shots + 1 shots, spaced burst_ratio seconds apart. Example: burst_shots = 2
	/// gives three shots.
	/// </summary>
	public virtual IEnumerator ShootBurst()
	{
		burst_shooted = 0;
		int j = 0;
		while (j < weapons[current_weapon].burst_shots + 1)
		{
			if (weapons[current_weapon].isRigid_bullet)
			{
				ShootRigidBullet();
			}
			else
			{
				StartCoroutine_Auto(ShootRaycast());
			}
			yield return new WaitForSeconds(weapons[current_weapon].burst_ratio);
			j++;
		}
	}

	/// <summary>
	/// Spawns the projectile at the gun holder with the current weapon's index and pushes it along
	/// its local z by shoot_force.
	/// </summary>
	public virtual void ShootRigidBullet()
	{
		if (weapons[current_weapon].bullet_disp)
		{
			actual_bullet = (GameObject)UnityEngine.Object.Instantiate(weapons[current_weapon].bullet_disp, gun_holders[current_weapon].position, gun_holders[current_weapon].rotation);
		}
		weapons[current_weapon].bullets--;
		actual_bullet.rigidbody.AddRelativeForce(0f, 0f, weapons[current_weapon].shoot_force);
		if (shotAudio)
		{
			shotAudio.Stop();
			shotAudio.PlayOneShot(sceneController.stuffHolder.air_shot);
		}
	}

	/// <summary>
	/// The target is found at fire time but damaged 0.1 s later through a Hit message carrying the
	/// shooter index, damage, hit normal and hit point.
	/// </summary>
	public virtual IEnumerator ShootRaycast()
	{
		if (weapons[current_weapon].bullet_disp)
		{
			actual_bullet = (GameObject)UnityEngine.Object.Instantiate(weapons[current_weapon].bullet_disp, gun_holders[current_weapon].position, gun_holders[current_weapon].rotation);
		}
		weapons[current_weapon].bullets--;
		Physics.Raycast(main_origin.position, main_origin.TransformDirection(Vector3.forward), out hit2, weapons[current_weapon].range, layerMask);
		yield return new WaitForSeconds(0.1f);
		if (hit2.collider)
		{
			tmp_dmg = new Damage(player_index, weapons[current_weapon].damage, hit2.normal, hit2.point);
			hit2.collider.gameObject.SendMessage("Hit", tmp_dmg, SendMessageOptions.DontRequireReceiver);
		}
		if (shotAudio)
		{
			shotAudio.Stop();
			shotAudio.PlayOneShot(sceneController.stuffHolder.air_shot);
		}
	}

	/// <summary>
	/// An empty water bomb gains at most one water unit per second while watered. It reloads when
	/// loaded_water reaches water_tank; for example, water_tank = 5 needs five such calls about a
	/// second apart.
	/// </summary>
	public virtual void Watered(bool stat)
	{
		watered = stat;
		if (watered && weapons[current_weapon].isWater && weapons[current_weapon].bullets == 0 && !(Time.time <= water_time))
		{
			water_time = Time.time + 1f;
			loaded_water++;
			if (loaded_water >= weapons[current_weapon].water_tank)
			{
				LoadWaterBomb();
			}
		}
		UpdateGui();
	}

	public virtual void Landed()
	{
		UpdateGui();
	}

	/// <summary>
	/// Non-water bombs come back fire_ratio seconds after a drop; water bombs refill only through
	/// Watered.
	/// </summary>
	public virtual IEnumerator BombReload()
	{
		yield return new WaitForSeconds(weapons[current_weapon].fire_ratio);
		LoadBomb();
	}

	public virtual void FireBomb()
	{
		Debug.Log("WeaponController            FireBomb()");
		if (weapons[current_weapon].bullets > 0 && !(Time.time <= fire_rate_calc))
		{
			weapons[current_weapon].bullets--;
			loaded_water = 0;
			fire_rate_calc = Time.time + weapons[current_weapon].fire_ratio;
			// The attached bomb is told to drop and the reference is cleared, so the next load
			// instantiates a new one.
			weapons[current_weapon].active_bullet.SendMessage("Drop", SendMessageOptions.DontRequireReceiver);
			weapons[current_weapon].active_bullet = null;
			if (!weapons[current_weapon].isWater)
			{
				StartCoroutine(BombReload());
			}
		}
		UpdateGui();
	}

	/// <summary>
	/// Adds a bomb only below max_bullets. The new bomb is given the vehicle's rigidbody and
	/// parented to this transform, so it rides along until dropped.
	/// </summary>
	public virtual void LoadWaterBomb()
	{
		if (weapons[current_weapon].isBomb && weapons[current_weapon].isWater && weapons[current_weapon].bullets < weapons[current_weapon].max_bullets)
		{
			weapons[current_weapon].bullets++;
			if (Debug.isDebugBuild)
			{
				Debug.Log("WeaponController  LoadWaterBomb !!!");
			}
			weapons[current_weapon].active_bullet = (GameObject)UnityEngine.Object.Instantiate(weapons[current_weapon].bullet_disp, main_bomb_origin.position, main_bomb_origin.rotation);
			weapons[current_weapon].active_bullet.SendMessage("Setup", main_rigidbody, SendMessageOptions.DontRequireReceiver);
			weapons[current_weapon].active_bullet.transform.parent = transform;
			sceneController.main_gui.FireButtonsOn();
		}
	}

	/// <summary>
	/// Same loading as LoadWaterBomb, but for any bomb weapon.
	/// </summary>
	public virtual void LoadBomb()
	{
		Debug.Log("WeaponController   LoadBomb()  ------     step 1   ----- ");
		if (weapons[current_weapon].isBomb)
		{
			if (weapons[current_weapon].bullets < weapons[current_weapon].max_bullets)
			{
				Debug.Log("WeaponController   LoadBomb()  ------     step 2   ----- ");
				weapons[current_weapon].bullets++;
				weapons[current_weapon].active_bullet = (GameObject)UnityEngine.Object.Instantiate(weapons[current_weapon].bullet_disp, main_bomb_origin.position, main_bomb_origin.rotation);
				weapons[current_weapon].active_bullet.SendMessage("Setup", main_rigidbody, SendMessageOptions.DontRequireReceiver);
				weapons[current_weapon].active_bullet.transform.parent = transform;
				sceneController.main_gui.FireButtonsOn();
			}
		}
	}

	/// <summary>
	/// Skipped for remote players, after a crash, or without a scene controller. Slot 2 shows the
	/// weapon name when weapons can change. Otherwise slot 1 shows the water tank state (FULL with
	/// a bomb loaded, FILLING while watered, else EMPTY) or the ammo count.
	/// </summary>
	public virtual void UpdateGui()
	{
		if (!isRemote && !crashed && sceneController)
		{
			if (canChangeWeapon)
			{
				sceneController.main_gui.UpdateInfo(2, weapons[current_weapon].weapon_name, string.Empty, true);
			}
			else if (weapons[current_weapon].isWater)
			{
				if (weapons[current_weapon].bullets > 0)
				{
					sceneController.main_gui.UpdateInfo(1, waterTank_txt, full_txt, false);
				}
				else if (watered)
				{
					sceneController.main_gui.UpdateInfo(1, waterTank_txt, filling_txt, false);
				}
				else
				{
					sceneController.main_gui.UpdateInfo(1, waterTank_txt, empty_txt, false);
				}
			}
			else
			{
				sceneController.main_gui.UpdateInfo(1, ammo_txt, weapons[current_weapon].bullets.ToString(), false);
			}
		}
	}

	/// <summary>
	/// Refills a gun to max_bullets; ids at or above the array length are ignored, and bomb weapons
	/// are skipped because they load one bomb at a time.
	/// </summary>
	public virtual void ReloadWeapon(int id)
	{
		if (weapons != null && Extensions.get_length((Array)weapons) > id && !weapons[id].isBomb)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("WeaponController         ReloadWeapon(id = ", id), "  )   only check passed"));
			weapons[id].bullets = weapons[id].max_bullets;
		}
	}

	public virtual void ReloadAllWeapons()
	{
		if (weapons != null && Extensions.get_length((Array)weapons) > 0)
		{
			for (int i = 0; i < Extensions.get_length((Array)weapons); i++)
			{
				ReloadWeapon(i);
			}
			// The GUI is refreshed once after all weapons are refilled.
			UpdateGui();
		}
	}

	/// <summary>
	/// The pointer is a separate scene object, not a child of this one, so it is destroyed
	/// explicitly.
	/// </summary>
	public virtual void OnDestroy()
	{
		if (active_pointer)
		{
			UnityEngine.Object.DestroyImmediate(active_pointer, false);
		}
	}

	/// <summary>
	/// Setting crashed halts Update, firing, pointer placement and GUI updates.
	/// </summary>
	public virtual void Crash()
	{
		crashed = true;
		UnityEngine.Object.Destroy(active_pointer);
	}
}
