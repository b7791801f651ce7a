/*
 * Keeps a visual copy of an aircraft trailing a separate physics body, realThing, by easing its
 * position and rotation toward it every frame, and animates control surfaces, propellers and jet
 * engines from the plane controller's inputs. Start finds the scene controller, records rest
 * rotations and then waits for the scene's start1 flag before MainSetup sizes the broken-part
 * flags and, in combat mode, sets up weapons. DestroyPart does nothing until that setup has
 * finished. Update also casts a shadow ray at most every 0.3 seconds, picks the top or bottom
 * shadow from the roll angle, drives water spray and, in multiplayer, copies pose and inputs into
 * shared data. Part breakage, destruction and smoke damage are announced to other players as
 * '#'-separated reliable messages.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

/// <summary>
/// Per-aircraft rig: arrays of moving parts, their recorded rest rotations, and scale factors
/// applied to control deflections.
/// </summary>
[Serializable]
public class PlaneParts
{
	public PlaneController planeController;

	public Transform[] propellers;

	public Transform[] ailerons;

	public Transform[] rudder;

	public Transform[] elevator;

	public GameObject[] breackable_parts;

	/// <summary>
	/// One flag per breackable_parts entry, allocated in MainSetup; an entry becomes true once
	/// DestroyPart has detached that part.
	/// </summary>
	public bool[] broken_parts;

	/// <summary>
	/// Rest local rotations filled by RecordRotations; PlaneControls multiplies input deflections
	/// onto these, so they must be recorded before PlaneControls runs.
	/// </summary>
	public Quaternion[] start_rot_aileron;

	public Quaternion[] start_rot_rudder;

	public Quaternion[] start_rot_elevator;

	/// <summary>
	/// Scales the elevator deflection in PlaneControls; the constructor sets it to 1.
	/// </summary>
	public float elevator_mult;

	/// <summary>
	/// Scales both aileron deflections in PlaneControls; the constructor sets it to 1.
	/// </summary>
	public float aileronMultiplier;

	/// <summary>
	/// When set, the rudder at index 1 turns by +30 degrees per unit of input while all other
	/// rudders turn by -30, so twin rudders mirror each other.
	/// </summary>
	public bool doubleRudderInverter;

	public PlaneParts()
	{
		elevator_mult = 1;
		aileronMultiplier = 1;
	}
}

/// <summary>
/// Distance and height handed to the camera controller by SetFollowCam; Start uses entry 0.
/// </summary>
[Serializable]
public class CameraFollowInfo
{
	public float distance;

	public float height;
}

[Serializable]
public class PlaneSmoother : MonoBehaviour
{
	public bool isMultiplayerGame;

	public MultiplayerNetworkController multiplayerController;

	public int v_type;

	public int player_index;

	public PlaneParts plane;

	public TrailRenderer[] trail_renderers;

	public bool isJetPlane;

	public JetEngineController[] jetEngine;

	public explosion_controller explosionController;

	public WeaponController weaponController;

	/// <summary>
	/// Physics-driven transform this object eases toward; its rigidbody also feeds the weapons and
	/// sets the water spray strength.
	/// </summary>
	public Transform realThing;

	public CameraFollowInfo[] camera_infos;

	public AudioSource audio_source_2;

	public AudioClip damaged_sound_effect;

	public float rollRot1;

	public float rollRot2;

	private bool combat_mode;

	public bool watered;

	public ParticleEmitter[] on_water_particles;

	public float pitchRot1;

	public float pitchRot2;

	/// <summary>
	/// Rate factor for the rotation slerp in Update, where it is doubled; Shake raises it tenfold.
	/// </summary>
	public float rotationDamping;

	private Vector3 wantedPosition;

	private Quaternion wantedRotation;

	/// <summary>
	/// Rate factor for the position slerp in Update; Shake triples it.
	/// </summary>
	public float damping;

	public float wantedRotZ;

	public float vel;

	public float smooth;

	private float zAngle;

	private float xAngle;

	private float yAngle;

	/// <summary>
	/// Values captured in Start so that ShakeOff can restore what Shake changed.
	/// </summary>
	public float originalDamping;

	public float originalRotDamp;

	public float originalSmooth;

	public GameObject shadowTop;

	public GameObject shadowDown;

	public Vector3 relativePos;

	private bool canLandOnWater;

	public SceneController_game sceneController;

	public RaycastHit hit;

	public Transform bottom_sensor;

	public GameObject myShadow;

	public float shadow_dist;

	public bool trailOn;

	public Transform inside_target;

	public LayerMask shadow_raycast_mask;

	public Transform this_transform;

	/// <summary>
	/// Water state before the last Watered call; while it differs from watered, Update calls
	/// OnWaterParticles.
	/// </summary>
	private bool prev_water;

	public MultiplayerObj multiplayer_obj;

	private bool started;

	private bool canShadow;

	/// <summary>
	/// Time after which the next shadow raycast may run.
	/// </summary>
	private float rayTimeCheck;

	public MultiplayerObjectData multiplayer_obj_data;

	/// <summary>
	/// Together with downCheck, records which shadow is shown, so ShadowTop and ShadowDown switch
	/// objects only when the choice changes.
	/// </summary>
	public bool topCheck;

	public bool downCheck;

	private int j;

	private string tmp_msg;

	private bool destroyed;

	/// <summary>
	/// Loop counter shared by several methods; each of them resets it before use.
	/// </summary>
	private int i;

	private Quaternion tmp_rot;

	public GameObject smoke_damage_effect;

	public JetEngineController smoke_damage_effect_controller;

	public GameObject smoke_damage_effect_obj;

	public bool smoke_damage_on;

	/// <summary>
	/// Shooter id from the most recent MultiplayerSimpleHit.
	/// </summary>
	public int last_hit_by;

	public PlaneSmoother()
	{
		rotationDamping = 10f;
		shadow_dist = 20;
	}

	public virtual void OnDestroy()
	{
		multiplayerController = null;
	}

	public virtual void SetupPlayer(int id)
	{
		player_index = id;
	}

	/// <summary>
	/// Keeps the old state in prev_water so that Update can detect the change.
	/// </summary>
	public virtual void Watered(bool stat)
	{
		prev_water = watered;
		watered = stat;
	}

	/// <summary>
	/// Marks the game as multiplayer and passes the id to the weapon controller when one is already
	/// assigned; otherwise only a log line is written.
	/// </summary>
	public virtual void SetupMultiplayer(int player_id)
	{
		Debug.Log(RuntimeServices.op_Addition("PlaneSmoother   SetupMultiplayer    id", player_id));
		player_index = player_id;
		isMultiplayerGame = true;
		if (weaponController)
		{
			weaponController.player_index = player_index;
		}
		else
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("PLaneSmoother   SetupMultiplayer id ", player_id), " ERROR !!! !"), "no weaponController"));
		}
	}

	public virtual IEnumerator Start()
	{
		started = false;
		// Requires an object named SceneController that carries a SceneController_game component.
		sceneController = (SceneController_game) GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
		this_transform = transform;
		// Registers this smoothed transform, not realThing, as the scene's target.
		sceneController.smoothedTarget = gameObject.transform;
		// Second audio source, used by HandleSmokeDamage for the looping damage sound, separate
		// from the source that plays the explosion.
		audio_source_2 = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		audio_source_2.rolloffMode = AudioRolloffMode.Linear;
		audio_source_2.volume = 0.8f;
		this_transform = gameObject.transform;
		if (camera_infos != null && camera_infos.Length > 0)
		{
			SetFollowCam(0);
		}
		// Captured here so that ShakeOff later restores the configured values.
		originalDamping = damping;
		originalSmooth = smooth;
		originalRotDamp = rotationDamping;
		canLandOnWater = plane.planeController.canLandOnWater;
		// Snaps onto the physics body so that the first slerps start with no offset.
		transform.position = realThing.position;
		// Drones skip recording rest rotations; Update likewise sends drones to DroneControls
		// instead of PlaneControls.
		if (!plane.planeController.isDrone)
		{
			RecordRotations();
		}
		// Yields one frame at a time until the scene reports start1; MainSetup and the started
		// flag both wait for this.
		while (!sceneController.start1)
		{
			yield return null;
		}
		MainSetup();
		started = true;
		yield return null;
	}

	/// <summary>
	/// Sizes each rest-rotation array like its part array and copies the local rotation of every
	/// non-null part; null slots keep the struct default. Only the first two ailerons are recorded,
	/// and PlaneControls drives only those two.
	/// </summary>
	public virtual void RecordRotations()
	{
		plane.start_rot_aileron = new Quaternion[plane.ailerons.Length];
		plane.start_rot_rudder = new Quaternion[plane.rudder.Length];
		plane.start_rot_elevator = new Quaternion[plane.elevator.Length];
		i = 0;
		while (i < plane.elevator.Length)
		{
			if (plane.elevator[i] != null)
			{
				plane.start_rot_elevator[i] = plane.elevator[i].localRotation;
			}
			i++;
		}
		if (plane.ailerons.Length > 0 && plane.ailerons[0] != null)
		{
			plane.start_rot_aileron[0] = plane.ailerons[0].localRotation;
		}
		if (plane.ailerons.Length > 1 && plane.ailerons[1] != null)
		{
			plane.start_rot_aileron[1] = plane.ailerons[1].localRotation;
		}
		i = 0;
		while (i < plane.rudder.Length)
		{
			if (plane.rudder[i] != null)
			{
				plane.start_rot_rudder[i] = plane.rudder[i].localRotation;
			}
			i++;
		}
	}

	public virtual void MainSetup()
	{
		// Allocated after Start's wait and before started is set, so DestroyPart, which checks
		// started, finds this array already allocated.
		plane.broken_parts = new bool[plane.breackable_parts.Length];
		SetCameraTarget();
		if (sceneController.combat_mode)
		{
			WeaponSetup();
		}
	}

	/// <summary>
	/// set_ must index into camera_infos; Start calls this only with 0, and only when the array is
	/// non-empty.
	/// </summary>
	public virtual void SetFollowCam(int set_)
	{
		Debug.Log(RuntimeServices.op_Addition("[PlaneSmoother] SetFollowCam() set_ ", set_));
		sceneController.cameraController.SetFollowCam(camera_infos[set_]);
	}

	public virtual void SetCameraTarget()
	{
		sceneController.SetTarget(gameObject.transform, inside_target);
	}

	/// <summary>
	/// Takes the WeaponController from this object and gives it realThing's rigidbody and the
	/// player index. Setting combat_mode last makes Update begin forwarding the water state.
	/// </summary>
	public virtual void WeaponSetup()
	{
		Debug.Log("PlaneSmoother  WeaponSetup");
		weaponController = (WeaponController) gameObject.GetComponent(typeof(WeaponController));
		weaponController.Setup();
		weaponController.SetupBody(realThing.gameObject.rigidbody);
		weaponController.player_index = player_index;
		combat_mode = true;
	}

	public virtual void GetPos()
	{
		wantedPosition = realThing.position;
	}

	/// <summary>
	/// Snaps instantly to the physics body, bypassing the easing done in Update.
	/// </summary>
	public virtual void ForceSet()
	{
		this_transform.position = realThing.position;
		this_transform.rotation = realThing.rotation;
	}

	public virtual void Update()
	{
		wantedRotation = realThing.rotation;
		// canShadow is cleared first, so it ends up true only if a downward or upward ray hits
		// something within shadow_dist on the mask.
		if (!(Time.time <= rayTimeCheck))
		{
			canShadow = false;
			rayTimeCheck = Time.time + 0.3f;
			if (Physics.Raycast(transform.position, transform.TransformDirection(0, -1, 0), out hit, shadow_dist, shadow_raycast_mask) || Physics.Raycast(transform.position, transform.TransformDirection(0, 1, 0), out hit, shadow_dist, shadow_raycast_mask))
			{
				canShadow = true;
			}
		}
		// A roll above 120 and below 240 degrees counts as upside down and selects the bottom
		// shadow. Example: z = 180 goes to ShadowDown, while z = 90, 120 or 300 goes to ShadowTop.
		if (!(this_transform.localEulerAngles.z <= 120))
		{
			if (!(this_transform.localEulerAngles.z >= 240))
			{
				ShadowDown();
			}
			else
			{
				ShadowTop();
			}
		}
		else
		{
			ShadowTop();
		}
		// Example: with damping 10 at 60 fps, t = 10/60 ≈ 0.17, so each frame closes about a sixth
		// of the remaining gap.
		this_transform.position = Vector3.Slerp(transform.position, realThing.position, Time.deltaTime * damping);
		// Rotation uses twice rotationDamping; with the default of 10 at 60 fps, t = 20/60 ≈ 0.33.
		this_transform.rotation = Quaternion.Slerp(transform.rotation, realThing.rotation, Time.deltaTime * rotationDamping * 2);
		if (!plane.planeController.isDrone)
		{
			PlaneControls();
		}
		else
		{
			DroneControls();
		}
		// Spray is switched only when the water state has changed, and its rate follows speed
		// every frame while on water.
		if (canLandOnWater)
		{
			if (watered != prev_water)
			{
				OnWaterParticles();
			}
			if (watered)
			{
				OnWaterParticlesControl();
			}
		}
		// combat_mode becomes true only in WeaponSetup, after weaponController has been assigned.
		if (combat_mode)
		{
			weaponController.Watered(watered);
		}
		if (isMultiplayerGame)
		{
			MultiplayerUpdate();
		}
	}

	/// <summary>
	/// Stores the shared data record and the network controller that DestroyPart, DestroyPlane and
	/// HandleSmokeDamage use to send messages; MultiplayerUpdate writes into the record set here.
	/// </summary>
	public virtual void SetupMultiplayer(MultiplayerObjectData mp_d, int id, MultiplayerNetworkController mpc)
	{
		multiplayer_obj_data = mp_d;
		isMultiplayerGame = true;
		player_index = id;
		multiplayerController = mpc;
		if (weaponController)
		{
			weaponController.player_index = player_index;
		}
	}

	/// <summary>
	/// Writes the smoothed pose, not realThing's, together with the four control inputs.
	/// </summary>
	public virtual void MultiplayerUpdate()
	{
		multiplayer_obj_data.position = this_transform.position;
		multiplayer_obj_data.rotation = this_transform.rotation;
		multiplayer_obj_data.thrustInput = plane.planeController.thrustInput;
		multiplayer_obj_data.pitchInput = plane.planeController.pitchInput;
		multiplayer_obj_data.rollInput = plane.planeController.rollInput;
		multiplayer_obj_data.turnInput = plane.planeController.turnInput;
	}

	/// <summary>
	/// Shows the top shadow once it becomes valid; when no surface was hit, both shadows are hidden
	/// and both flags are cleared so that the next valid frame enables one again.
	/// </summary>
	public virtual void ShadowTop()
	{
		if (!topCheck && canShadow)
		{
			topCheck = true;
			downCheck = false;
			shadowTop.active = true;
			shadowDown.active = false;
		}
		else if (!canShadow)
		{
			topCheck = false;
			downCheck = false;
			shadowTop.active = false;
			shadowDown.active = false;
		}
	}

	/// <summary>
	/// Mirror image of ShadowTop for the bottom shadow.
	/// </summary>
	public virtual void ShadowDown()
	{
		if (!downCheck && canShadow)
		{
			topCheck = false;
			downCheck = true;
			shadowTop.active = false;
			shadowDown.active = true;
		}
		else if (!canShadow)
		{
			topCheck = false;
			downCheck = false;
			shadowTop.active = false;
			shadowDown.active = false;
		}
	}

	/// <summary>
	/// Sets each emitter's emit flag to the current watered state; a null array is skipped.
	/// </summary>
	public virtual void OnWaterParticles()
	{
		if (on_water_particles != null)
		{
			i = 0;
			while (i < on_water_particles.Length)
			{
				if (watered)
				{
					on_water_particles[i].emit = true;
				}
				else
				{
					on_water_particles[i].emit = false;
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Scales emission with realThing's speed: above 3 the range is 24 to 28 times the speed, so
	/// speed 10 gives 240 to 280; at 3 or below, emission is zero. Null and non-emitting entries
	/// are skipped.
	/// </summary>
	public virtual void OnWaterParticlesControl()
	{
		j = 0;
		while (j < on_water_particles.Length)
		{
			if (on_water_particles[j] && on_water_particles[j].emit)
			{
				if (!(realThing.gameObject.rigidbody.velocity.magnitude <= 3))
				{
					on_water_particles[j].minEmission = realThing.gameObject.rigidbody.velocity.magnitude * 24;
					on_water_particles[j].maxEmission = realThing.gameObject.rigidbody.velocity.magnitude * 28;
				}
				else
				{
					on_water_particles[j].minEmission = 0;
					on_water_particles[j].maxEmission = 0;
				}
			}
			j++;
		}
	}

	/// <summary>
	/// Stores the raw quaternion x and z components, not Euler angles.
	/// </summary>
	public virtual void Pos1()
	{
		pitchRot1 = realThing.rotation.x;
		rollRot1 = realThing.rotation.z;
	}

	public virtual void Pos2()
	{
		pitchRot2 = realThing.rotation.x;
		rollRot2 = realThing.rotation.z;
	}

	/// <summary>
	/// Tightens tracking so that the visual copy follows each jolt of the body: rotation damping
	/// times 10, position damping times 3.
	/// </summary>
	public virtual void Shake()
	{
		rotationDamping = originalRotDamp * 10;
		damping = originalDamping * 3;
		smooth = 0;
	}

	public virtual void ShakeOff()
	{
		rotationDamping = originalRotDamp;
		damping = originalDamping;
		smooth = originalSmooth;
	}

	/// <summary>
	/// part must be a valid index into breackable_parts. The call is ignored before setup ends and
	/// for null or already broken parts; otherwise the part gets a box collider and a rigidbody and
	/// is moved under this object's parent so it falls free. In multiplayer it sends
	/// "DestroyPart#&lt;player&gt;#&lt;part&gt;".
	/// </summary>
	public virtual void DestroyPart(int part)
	{
		if (!started)
		{
			return;
		}
		if (plane.breackable_parts[part] && !plane.broken_parts[part])
		{
			plane.broken_parts[part] = true;
			plane.breackable_parts[part].AddComponent(typeof(BoxCollider));
			plane.breackable_parts[part].AddComponent(typeof(Rigidbody));
			plane.breackable_parts[part].transform.parent = transform.parent;
			if (isMultiplayerGame)
			{
				tmp_msg = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("DestroyPart", "#"), player_index), "#"), part);
				multiplayerController.SendReliableData(tmp_msg);
			}
		}
	}

	/// <summary>
	/// Acts once per object: crashes the weapons, starts the explosion coroutine, plays the scene's
	/// explosion clip and, in multiplayer, sends "DestroyPlane#&lt;player&gt;".
	/// </summary>
	public virtual void DestroyPlane()
	{
		if (!destroyed)
		{
			if (weaponController)
			{
				weaponController.Crash();
			}
			destroyed = true;
			StartCoroutine(explosionController.Explode());
			audio.PlayOneShot(sceneController.stuffHolder.explosion);
			if (isMultiplayerGame)
			{
				tmp_msg = RuntimeServices.op_Addition(RuntimeServices.op_Addition("DestroyPlane", "#"), player_index);
				multiplayerController.SendReliableData(tmp_msg);
			}
		}
	}

	public virtual void PlaneControls()
	{
		i = 0;
		while (i < plane.elevator.Length)
		{
			// Deflection is pitchInput * elevator_mult * 50 degrees about local X, applied on top
			// of the rest rotation; for example, input 0.5 with multiplier 1 gives 25 degrees.
			tmp_rot = plane.start_rot_elevator[i] * Quaternion.Euler(plane.planeController.pitchInput * plane.elevator_mult * 50, 0, 0);
			plane.elevator[i].localRotation = tmp_rot;
			i++;
		}
		if (plane.ailerons.Length > 0 && plane.ailerons[0] != null)
		{
			tmp_rot = plane.start_rot_aileron[0] * Quaternion.Euler(plane.planeController.rollInput * 50 * plane.aileronMultiplier, 0, 0);
			plane.ailerons[0].localRotation = tmp_rot;
		}
		if (plane.ailerons.Length > 1 && plane.ailerons[1] != null)
		{
			// The second aileron uses -50, so the pair deflects in opposite directions for roll.
			tmp_rot = plane.start_rot_aileron[1] * Quaternion.Euler(plane.planeController.rollInput * -50 * plane.aileronMultiplier, 0, 0);
			plane.ailerons[1].localRotation = tmp_rot;
		}
		i = 0;
		while (i < plane.rudder.Length)
		{
			if (plane.rudder[i] != null)
			{
				if (plane.doubleRudderInverter && i == 1)
				{
					tmp_rot = plane.start_rot_rudder[i] * Quaternion.Euler(0, plane.planeController.turnInput * 30, 0);
				}
				else
				{
					tmp_rot = plane.start_rot_rudder[i] * Quaternion.Euler(0, plane.planeController.turnInput * -30, 0);
				}
				plane.rudder[i].transform.localRotation = tmp_rot;
			}
			i++;
		}
		if (plane.propellers.Length > 0)
		{
			i = 0;
			while (i < plane.propellers.Length)
			{
				// Spin rate is 360 + 720 * thrustInput degrees per second; at full thrust of 1
				// that is 1080 deg/s, or 18 degrees per frame at 60 fps.
				float propellerAngle = plane.propellers[i].localEulerAngles.z + (360 + 720 * plane.planeController.thrustInput) * Time.deltaTime;
				Vector3 propellerAngles = plane.propellers[i].localEulerAngles;
				propellerAngles.z = propellerAngle;
				plane.propellers[i].localEulerAngles = propellerAngles;
				i++;
			}
		}
		if (isJetPlane && jetEngine != null)
		{
			i = 0;
			while (i < jetEngine.Length)
			{
				// While the throttle is locked, every jet engine gets zero thrust whatever the
				// input.
				if (!plane.planeController.throttleLock)
				{
					jetEngine[i].Thrust(plane.planeController.thrustInput);
				}
				else
				{
					jetEngine[i].Thrust(0);
				}
				i++;
			}
		}
	}

	public virtual void DroneControls()
	{
		if (plane.propellers.Length > 0)
		{
			i = 0;
			while (i < plane.propellers.Length)
			{
				// Drones spin their propellers about Y instead, at 360 + 7200 * throttle deg/s;
				// throttle 0.5 gives 3960 deg/s.
				float propellerAngle = plane.propellers[i].localEulerAngles.y + (360 + 7200 * plane.planeController.throttle) * Time.deltaTime;
				Vector3 propellerAngles = plane.propellers[i].localEulerAngles;
				propellerAngles.y = propellerAngle;
				plane.propellers[i].localEulerAngles = propellerAngles;
				i++;
			}
		}
	}

	/// <summary>
	/// Runs once until TurnSmokeDamage: spawns the smoke prefab here as a child and drives its
	/// JetEngineController at 0.7, so the prefab needs that component. If a damage clip is
	/// assigned, it loops on the second audio source; in multiplayer "SmokeDamage#&lt;player&gt;"
	/// is sent.
	/// </summary>
	public virtual void HandleSmokeDamage()
	{
		if (!smoke_damage_on && smoke_damage_effect)
		{
			smoke_damage_on = true;
			smoke_damage_effect_obj = (GameObject) UnityEngine.Object.Instantiate(smoke_damage_effect, transform.position, transform.rotation);
			smoke_damage_effect_obj.transform.parent = transform;
			smoke_damage_effect_controller = (JetEngineController) smoke_damage_effect_obj.GetComponent(typeof(JetEngineController));
			if (damaged_sound_effect)
			{
				audio_source_2.clip = damaged_sound_effect;
				audio_source_2.loop = true;
				audio_source_2.Play();
			}
			smoke_damage_effect_controller.Thrust(0.7f);
			if (isMultiplayerGame)
			{
				tmp_msg = RuntimeServices.op_Addition(RuntimeServices.op_Addition("SmokeDamage", "#"), player_index);
				multiplayerController.SendReliableData(tmp_msg);
			}
		}
	}

	/// <summary>
	/// Undoes HandleSmokeDamage by destroying the effect immediately and stopping the looped sound;
	/// no message is sent.
	/// </summary>
	public virtual void TurnSmokeDamage()
	{
		if (smoke_damage_on && smoke_damage_effect_obj)
		{
			UnityEngine.Object.DestroyImmediate(smoke_damage_effect_obj, false);
			smoke_damage_on = false;
			audio_source_2.Stop();
			audio_source_2.loop = false;
		}
	}

	/// <summary>
	/// Enables each non-null trail and gives it a 0.8 s lifetime; SlowTrail shortens that to 0.1 s
	/// and leaves trails on, while StopTrail disables them.
	/// </summary>
	public virtual void StartTrail()
	{
		trailOn = true;
		i = 0;
		while (i < trail_renderers.Length)
		{
			if (trail_renderers[i] != null && !trail_renderers[i].enabled)
			{
				trail_renderers[i].enabled = true;
			}
			if (trail_renderers[i] != null)
			{
				trail_renderers[i].time = 0.8f;
			}
			i++;
		}
	}

	public virtual void SlowTrail()
	{
		trailOn = false;
		i = 0;
		while (i < trail_renderers.Length)
		{
			if (trail_renderers[i] != null)
			{
				trail_renderers[i].time = 0.1f;
			}
			i++;
		}
	}

	public virtual void StopTrail()
	{
		trailOn = false;
		i = 0;
		while (i < trail_renderers.Length)
		{
			if (trail_renderers[i] != null)
			{
				trail_renderers[i].enabled = false;
			}
			i++;
		}
	}

	public virtual void HeliControls()
	{
	}

	public virtual void CarControls()
	{
	}

	/// <summary>
	/// Records the shooter and passes on the damage truncated to an int, so 12.9 becomes 12.
	/// </summary>
	public virtual void MultiplayerSimpleHit(float dmg, int s_id)
	{
		Debug.Log("PlaneSmoother MultiplayerSimpleHit () ");
		last_hit_by = s_id;
		plane.planeController.MultiplayerBulletHit(s_id, (int) dmg, 0);
	}

	public virtual void PrepareRespawn()
	{
		i = 0;
		while (i < plane.breackable_parts.Length)
		{
			if (plane.breackable_parts[i])
			{
			}
			i++;
		}
	}

	/// <summary>
	/// Restores multiplayer life and, when a weapon controller exists, reloads all weapons.
	/// </summary>
	public virtual void LandedReload()
	{
		plane.planeController.ResetMultiplayerLife();
		if (weaponController)
		{
			weaponController.ReloadAllWeapons();
		}
	}

	public virtual void Main()
	{
	}
}
