/*
 * Flies a Rigidbody as a fixed-wing plane, a VTOL or a drone: each physics step reads stick values
 * from the InputController, then applies thrust, per-axis drag, lift, control torques and a
 * stabilizing force couple. Start makes the body kinematic and runs Setup, which finds the
 * SceneController_game, registers itself there, sets mass, centre of mass and drag, and releases
 * the body. FixedUpdate zeroes input when the radio signal is lost, runs GroundCheck and
 * WaterCheck, then calls AirPhysics, VtolPhysics or DronePhysics, followed by water and ground
 * handling. LateUpdate publishes life and battery, freezes a resting vehicle, detects landing and
 * take-off, drives engine audio and recomputes the radio signal. Collisions and hit calls lower
 * life and per-part resistance, break part colliders and end in a single Detonate; many scratch
 * fields are shared by these methods and rewritten every step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class PlaneController : MonoBehaviour {

	public bool debug = false;
	
	public bool canSetup = false;
	
	public bool isJet = false;
	
	/// <summary>
	/// FixedUpdate picks the physics path from these flags: neither set gives AirPhysics, isVtol
	/// gives VtolPhysics even if isDrone is also set, and isDrone alone gives DronePhysics.
	/// </summary>
	public bool isVtol = false;
	public bool isDrone = false;
	/// <summary>
	/// HandleVtolEngines rotates every entry; element 0 also supplies the thrust direction in
	/// VtolPhysics, so a VTOL needs at least one engine here.
	/// </summary>
	public Transform[] vtolEngines;
	/// <summary>
	/// With canLandOnWater set, GroundCheck skips the wheel and drone ray tests, so grounded stays
	/// false and contact is detected through floaters in WaterCheck; adding waterOnly makes Setup
	/// deactivate all wheel objects.
	/// </summary>
	public bool canLandOnWater = false;
	public bool waterOnly = false;
	/// <summary>
	/// Copied to the InputController in Setup; turnInput is only read from input when this is set,
	/// and the advRudder yaw-to-roll coupling also requires it.
	/// </summary>
	public bool proMode = false;
	

	/// <summary>
	/// When set, each physics step moves part of regDrag.x into drag.y and back according to roll
	/// angle, so the side and vertical drag roles swap as the vehicle banks onto its side.
	/// </summary>
	public bool advancedDragCalc = false;
	/// <summary>
	/// When set, the elevator trim is scaled down with roll angle and negated while inverted,
	/// instead of being applied unchanged.
	/// </summary>
	public bool autoElevatorSystem = false;
	public bool advRudder = false;
	/// <summary>
	/// Divisor of turnInput for the roll torque added by advRudder; it is only used when both
	/// advRudder and proMode are set.
	/// </summary>
	public float advRudder_div = 0;
	/// <summary>
	/// Written into Physics.gravity at the end of Start, once the scene controller reports start1;
	/// otherwise standard downward gravity of 9.81 is set there.
	/// </summary>
	public bool advGravity = false;
	public Vector3 advGravity_val;
	
	
	public bool rudder_active = false;
	public bool aileron_active = false;

	
	public Transform smoothedPlane; // collider object for smoothed plane position
	/// <summary>
	/// Fetched in Setup from smoothedPlane; receives watered changes, landing reloads, trail, smoke
	/// and multiplayer calls from this controller.
	/// </summary>
	public PlaneSmoother planeSmoother;
	public InputController inputController;

	public float timedModeMultiplier = 1;
	
	/// <summary>
	/// When true, input is read every step regardless of the radio signal, so the lost-signal
	/// branch in FixedUpdate never runs.
	/// </summary>
	public bool radioOff = false;
	
	/// <summary>
	/// Multiplied by the scene's radio_signal_modifier to give the distance at which the signal
	/// reaches zero; with 50 and modifier 1, being 40 away leaves a normalized signal of 10/50 =
	/// 0.2.
	/// </summary>
	public int radio_range = 50;
	
	/// <summary>
	/// Indices into wheels, not wheel objects; GroundPhysics steers the wheels they select.
	/// </summary>
	public int[] turning_wheels;
	/// <summary>
	/// Entry 0 drives the elevator trim through UpdatePlusMinusConnections; every entry is
	/// persisted in PlayerPrefs.
	/// </summary>
	public PlusMinusObj[] plusMinusInfos;
	
	public float audio_max_pitch = 1.5f;
	/// <summary>
	/// Baseline captured in Setup so FlightDamage can scale from it and RepairFlightDamage can
	/// restore it.
	/// </summary>
	private float start_audio_max_pitch = 0;
	public float audio_max_vol = 0.4f;
	
	public bool play = false;
	
	/// <summary>
	/// Copied to the Rigidbody in Setup; VtolPhysics and the drone methods also use it as a gain
	/// for engine-driven torques.
	/// </summary>
	public float mass = 0;
	/// <summary>
	/// HandleTrail starts a trail above either threshold and slows it only when both speed and
	/// angular speed are below them.
	/// </summary>
	public float trail_MinSpeed = 0;
	public float trail_MinAngular = 0;
	public float actual_speedAngular = 0;
	public float actual_speed = 0;
	/// <summary>
	/// Force at full throttle; Setup records it as the undamaged value, FlightDamage sets 70% of
	/// that, and losing the tail or core sets it to 0.
	/// </summary>
	public float engineForce = 10000.0f;
	private float start_engineForce = 0;
	
	/// <summary>
	/// Used only as the scale of the lift force in the physics methods, not as a geometric size.
	/// </summary>
	public float wingspan = 0;
	public float vel_div = 0;
	/// <summary>
	/// Pitch torque gain, multiplied by squared forward speed in the fixed-wing and VTOL paths; in
	/// DronePhysics it sets how far the wanted up vector tilts per unit of pitch input.
	/// </summary>
	public float elevator = 0.3f;
	/// <summary>
	/// Trim added to pitch input; when plusMinusInfos exist it is overwritten with the negated
	/// value of their entry 0.
	/// </summary>
	public float elevatorCenterSetting = -0.25f;
	private float elevatorCenterSetting_store = 0;
	public float wanted_elevatorCenterSetting = 0;
	/// <summary>
	/// Scratch roll factor rewritten by the drag, lift and elevator passes within the same step, so
	/// its value depends on which pass ran last.
	/// </summary>
	private float actual_rot = 0;
	public float ailerons = 0.3f;
	public float rudder = 0.3f;
	/// <summary>
	/// Added to the forward (z) drag, scaled by the current brake value, in every drag pass.
	/// </summary>
	public float brakeDrag = 0;

	/// <summary>
	/// When set, the tensor is applied in Setup and again every VTOL and DronePhysics_v1 step.
	/// </summary>
	public bool applyCustomInertiaTensor = false;
	public Vector3 inertiaTensor_vector;
	
	/// <summary>
	/// Setup replaces this with regDrag, so the initial value only matters until then; wing and
	/// tail hits divide it, and DeactivateSmoother zeroes it.
	/// </summary>
	public Vector3 drag = new Vector3(2, 8, 0.05f); // drag on all 3 axees
	/// <summary>
	/// Copied from angDrag in Setup for VTOLs; VtolPhysics rebuilds angDrag.x and angDrag.y from it
	/// every step.
	/// </summary>
	public Vector3 angDrag_orig;
	public Vector3 angDrag;
	/// <summary>
	/// Baseline drag that advancedDragCalc redistributes and that lerpToDrag and ActivateSmoother
	/// return to; wing and tail losses divide it permanently.
	/// </summary>
	public Vector3 regDrag;
	public Vector3 waterDrag;
	/// <summary>
	/// Setup stores this as stored_stab_drag, the baseline the advancedDragCalc pass redistributes
	/// across x and y.
	/// </summary>
	public Vector3 stabilizingDrag = new Vector3(2, 1, 0); // plane should align to direction of motion
	/// <summary>
	/// Local centre of mass, set in Setup and re-applied every VTOL and drone step.
	/// </summary>
	public Vector3 centre = Vector3.zero;

	/// <summary>
	/// Braking deceleration per unit of brake; WaterPhysics uses half of it with integer division,
	/// so 8 gives 4 and 7 gives 3.
	/// </summary>
	public int groundBrakeAccel = 8;
	public int groundCornerAccel = 6;

	/// <summary>
	/// Its local rotation at Start is saved in propOriginalRotation.
	/// </summary>
	public Transform propeller;

	public float radio_signal;
	
	/// <summary>
	/// life starts at maxLife through ResetDamage and is reduced by Hit(int, float); LateUpdate
	/// publishes both to the scene's player info.
	/// </summary>
	public int maxLife = 50;
	public int life;
	/// <summary>
	/// Separate health pool for Hit(float) and MultiplayerBulletHit; dropping below about half
	/// triggers smoke and FlightDamage, and reaching zero forces Hit(0, 999).
	/// </summary>
	public float multiplayerLife = 50;
	private float starting_multiplayer_life;
	/// <summary>
	/// Indexed by part number, as in Hit; Setup makes entries 1 onward ignore collisions with this
	/// object's own collider.
	/// </summary>
	public Collider[] colliders;

	public float battery = 0;
	public float batteryFull = 0;
	/// <summary>
	/// Indexed by part: 0 core, 1 left wing, 2 right wing, 3 tail, following the collider mapping
	/// in OnCollisionEnter.
	/// </summary>
	public int[] parts_resistance;
	
	public Collider main_coll;
	public Collider wing_coll_left;
	public Collider wing_coll_right;
	public Collider tail_coll;

	// input space
	private bool queryUserInput = true; // select mode of querying user input in code
	/// <summary>
	/// Copied from the InputController each physics step while signal is present; during drone
	/// go-home and in drone easy mode DronePhysics overwrites it.
	/// </summary>
	public float pitchInput = 0f;
	public float rollInput = 0f;
	public float thrustInput = 0f;
	/// <summary>
	/// Only refreshed from input in proMode; otherwise it keeps its last value, which the
	/// lost-signal branch and a stopped game reset to zero.
	/// </summary>
	public float turnInput = 0f;
	private float steerVelo = 0f;
	public WheelCollider[] wheels; // list of the wheel colliders
	public MyFloater[] floaters;
	/// <summary>
	/// For planes and VTOLs this is the clamped thrust input; for drones DronePhysics computes it
	/// from droneThrottle and the hover estimate.
	/// </summary>
	public float throttle = 0f; // actual normalized throttle
	/// <summary>
	/// Set to 0.6 when thrust input is under 0.2 while touching ground or water, otherwise 0; it
	/// feeds both ground braking and brakeDrag.
	/// </summary>
	private float brake = 0f; // actual brake value
	private float rpmPitch = 0f;
	public bool grounded = false;
	private Quaternion propOriginalRotation;
	private float propSpin = 0f;
	public SceneController_game sceneController;
	public bool engine_on = true;
	public GameObject water_splash;
	/// <summary>
	/// Set by LandCheck and cleared by TakeOff; LateUpdate uses it to choose between checking for a
	/// landing and counting toward a take-off.
	/// </summary>
	public bool landed = false;
	/// <summary>
	/// Assigned from the runway collider under wheel 0 or from floater 0's runwayInfo; LandCheck
	/// and TakeOff call it, so it must be set before either runs.
	/// </summary>
	public LandingStrip airstrip;
	public Rigidbody this_rigidbody;
	public Transform this_transform;
	private int reg_layer = 0;

	/// <summary>
	/// Start sets this to three seconds ahead; lost signal before then does not trigger go-home.
	/// </summary>
	private float droneGOHome_startTimer = 0;

	/// <summary>
	/// Switches the four damage colliders between trigger and solid; unassigned ones are skipped.
	/// </summary>
	public void SetCollidersToTrigger(bool val) {
		if (main_coll) main_coll.isTrigger = val;
		if (wing_coll_left) wing_coll_left.isTrigger = val;
		if (wing_coll_right) wing_coll_right.isTrigger = val;
		if (tail_coll) tail_coll.isTrigger = val;
	}

	private Vector3 angularDrag;
	/// <summary>
	/// Set one second after Setup releases the body; until then LateUpdate never makes a resting
	/// vehicle kinematic.
	/// </summary>
	private bool lock_pos = false;
	
	/// <summary>
	/// Per-step scratch values shared by the physics methods, which write them before reading them.
	/// </summary>
	private WheelCollider w;
	private int i;
	private WheelHit wheel_hit;
	private bool onRunway;
	private bool watered;
	private bool prev_watered;
	private bool onWaterRunway;
	private Vector3 velo;
	private Vector3 dir;
	private Vector3 flatDir;
	private Vector3 flatVelo;
	private Vector3 brakeForce;
	private int rev;
	private float diff;
	private float cornerAccel;
	private Vector3 cornerForce;
	private float fVelo;
	private float veloSteer;
	private float maxRotSteer;
	private float veloFactor;
	private float steerVeloInput;
	
	private float wheelTurnLerp = 2;
	
	private int j;
	private Vector3 angDragDirection;
	private Vector3 angDragForces;
	private Vector3 stored_drag;
	private Vector3 stored_stab_drag;
	public float forwardVelo;
	private float sqrVelo;
	private Vector3 dragDirection;
	private Vector3 dragAndBrake;
	private Vector3 dragForces;
	private Vector3 stabilizationForces;
	private Vector3 thrustVector;
	private Vector3 start_vtol_rot;
	private Vector3 end_vtol_rot;
	private bool vtol_rot_recorder;
	public Collider[] vtol_colliders;
	public Transform[] vtol_propsColliders;
	/// <summary>
	/// Engine local Euler angles at a nozzle value of 1; HandleVtolEngines scales it linearly, so
	/// (90, 0, 0) at 0.5 gives 45 degrees.
	/// </summary>
	public Vector3 vtolEnginesRotVector;
	/// <summary>
	/// Local point where VTOL and DronePhysics_v1 thrust is applied, converted to world space each
	/// step.
	/// </summary>
	public Vector3 vtolCenter;
	/// <summary>
	/// While set, AirPhysics eases drag back toward regDrag each step; ActivateSmoother sets it for
	/// two seconds.
	/// </summary>
	public bool lerpToDrag;
	/// <summary>
	/// Torque accumulated in local axes during one VTOL or drone step, then applied once with
	/// AddRelativeTorque.
	/// </summary>
	private Vector3 actualTorque_vector;
	
	public float vtol_vertEngines_multipliers_pitch = 2;
	public float vtol_vertEngines_multipliers_bank = 2;
	public float vtol_vertEngines_multipliers_turn = 2;
	/// <summary>
	/// Computed in VtolPhysics as twice v_input, clamped to 0..1; it fades out wing lift and trim
	/// and fades in engine-driven pitch and roll as the nozzles rotate.
	/// </summary>
	public float vtolMultiplier;
	public bool vtolUseUpTrhustVector;
	public bool vtolUseRightTrhustVector;
	public bool vtolUseLeftTrhustVector;
	public bool debugRays;
	/// <summary>
	/// Index matches the drone mode number; DroneSetMode activates only the matching entry.
	/// </summary>
	public GameObject[] droneStatusLights;
	
	/// <summary>
	/// Length of the downward ray DroneSetMode-independent ground test in GroundCheck uses for
	/// drones with no grounded wheel.
	/// </summary>
	public float droneGroundCheckHeight = 2;
	public LayerMask droneHeightCheckMask;
	
	// Drone
	public bool droneGoHome;
	/// <summary>
	/// Go-home state machine in DronePhysics: 0 climbs to the safe height, 1 flies horizontally
	/// toward droneStartPosition, 2 descends with zero throttle.
	/// </summary>
	public int droneGoHomeStatus;
	/// <summary>
	/// Mode to restore when go-home ends; DroneSetMode writes here instead of switching while
	/// go-home is active.
	/// </summary>
	public int droneGoHomeSavedMode;
	/// <summary>
	/// With droneProModeChina false, pro mode applies raw rate torques with no self-levelling; with
	/// it true, the drone levels itself like intermediate mode but uses the China rotation and
	/// vertical speed limits.
	/// </summary>
	public bool droneProMode;
	public bool droneProModeChina;
	public bool droneIntermediateMode;
	/// <summary>
	/// Rate at which the drone's rotation is blended toward the wanted attitude; at 5 and a 0.02 s
	/// step each step covers 10% of the remaining rotation.
	/// </summary>
	public float droneAgility = 5;
	public float droneAutoThrottleLerp = 15;
	public float droneSafeModeInputMod = 0.5f;
	/// <summary>
	/// In easy mode with camera mode 2, a drone within this horizontal radius of the camera is
	/// pushed away from it by forced pitch input.
	/// </summary>
	public float droneSafeZoneRadius = 40;
	/// <summary>
	/// Easy mode maps droneThrottle 0..1 to a wanted height above the start position; 0.5 with 180
	/// targets 90 units up.
	/// </summary>
	public float droneMaxHeight = 180;
	/// <summary>
	/// Fraction of droneMaxHeight used as the go-home climb target; 0.5 with 180 gives 90 units
	/// above the start.
	/// </summary>
	public float droneSafeHeight = 0.5f;
	/// <summary>
	/// x limits downward and y limits upward vertical speed in easy mode; the two pairs below serve
	/// intermediate and pro China.
	/// </summary>
	public Vector2 droneBegVelVertClamp = new Vector2(6, 6);
	/// <summary>
	/// Passed as the first and third limit ranges to FQuaternion.Clamp, with noLimits in the
	/// middle.
	/// </summary>
	public Vector2 droneBegRotLimits = new Vector2(-42.5f, 42.5f);
	public Vector2 droneMedVelVertClamp = new Vector2(8, 8);
	public Vector2 droneMedRotLimits = new Vector2(-45, 45);
	public Vector2 droneProChinaVelVertClamp = new Vector2(10, 10);
	public Vector2 droneProChinaRotLimits = new Vector2(-47.5f, 47.5f);
	/// <summary>
	/// Half-width of the band around the wanted height in which easy mode holds hover throttle.
	/// </summary>
	public float droneHeightTolerance = 4;
	public float droneAscendThrottleMod = 2;
	public float droneDescendThrottleMod = 0.95f;
	/// <summary>
	/// Each step inside the height band multiplies vertical velocity by this, so 0.9 removes 10%
	/// per step.
	/// </summary>
	public float droneHeightReachDamp = 0.9f;
	public float droneProModeAgility = 200;
	public float droneThrottle;
	/// <summary>
	/// Recorded the first time the vehicle rests on a LandingZone_plane strip below 3 m/s, and used
	/// as home and height reference by drones; it stays at its default until then.
	/// </summary>
	public Vector3 droneStartPosition;
	private bool droneStartPosReg;
	private Quaternion invRotation;
	private Quaternion worldRot;
	private float droneSpeed;
	private float droneAngSpeed;
	private Vector3 droneThrustForce;
	private Vector3 worldUp;
	private Vector3 camPos;
	private Vector3 fwd;
	private Vector3 right;
	private Vector3 wantedUp;
	private Quaternion wantedRot;
	private Vector3 wantedForward;
	private float wantedHeight;
	private float posY;
	private Quaternion clRot;
	private Vector2 noLimits = new Vector2(-180, 180);
	/// <summary>
	/// Hover throttle estimate, mass times gravity over engineForce, clamped to 0..1.
	/// </summary>
	private float nThrottle;
	private Vector3 droneFwd;
	private Vector3 droneUp;
	private float wThrottle;
	private Vector3 droneVelocity;
	private float vDir;
	private float vLim;
	/// <summary>
	/// Setup sets this for every vehicle except drones; it enables the resting freeze in
	/// LateUpdate.
	/// </summary>
	public bool rigid_lock;
	/// <summary>
	/// Nozzle fraction from HandleVtolEngines, vl divided by max; it shapes VTOL thrust,
	/// vtolMultiplier and hover yaw.
	/// </summary>
	public float v_input;
	/// <summary>
	/// While set, FixedUpdate forces throttle and droneThrottle to zero.
	/// </summary>
	public bool throttleLock;
	private bool frozen;
	private int tempMode;
	/// <summary>
	/// Consecutive LateUpdates spent landed, moving at 3 m/s or more and not grounded; take-off
	/// fires once it exceeds 25.
	/// </summary>
	private float take_off_n;
	private bool signal_message_check;
	public int weapon_layer = 20;
	private bool wheel_contact;
	private bool water_crash;
	private bool multiplayer_dead;

	/// <summary>
	/// Setup runs synchronously up to its first yield, so by the time Start continues the scene
	/// controller is bound and the body has been released; engine_on only becomes true a second
	/// later when Setup resumes.
	/// </summary>
	public IEnumerator Start() {
		engine_on = false;
		Debug.Log(">>>>>>>>>>>>>>>>>>> PLANE CONTROLLER <<<<<<<<<<<<<<<<<<< Start()");
		rigidbody.isKinematic = true;
		play = false;
		this_rigidbody = gameObject.rigidbody;
		this_transform = gameObject.transform;
		// this_rigidbody and this_transform must be assigned before this call, because Setup uses
		// them before it first yields.
		StartCoroutine( Setup() );
		Debug.Log(">>>>>>>>>>>>>>>>>>> PLANE CONTROLLER <<<<<<<<<<<<<<<<<<< Start()     after setup");

		audio.loop = true;
		audio.Play ();
		
		// Grace period: lost radio signal cannot start go-home during the first three seconds.
		droneGOHome_startTimer = Time.time + 3;
		
		weapon_layer = 20;
		
		if (wheels.Length==0) Debug.Log("Add some wheel colliders for ground control");

		// Every wheel gets the same forward and sideways friction stiffness, replacing what is set
		// on the colliders.
		for (i=0; i<wheels.Length; i++)  {
			var w = wheels[i];
			var ft = w.forwardFriction;
			ft.stiffness = 0.8f;
			w.forwardFriction = ft;
			var st = w.sidewaysFriction;
			st.stiffness = 10;
			w.sidewaysFriction = st;
		}
		if (propeller != null) propOriginalRotation = propeller.localRotation;
		play = true;
		// Gravity is only set once the scene controller reports start1, one frame check per frame
		// until then.
		while (!sceneController.start1){
			yield return null;
		}
		
		if (advGravity) Physics.gravity = advGravity_val;
		else Physics.gravity = new Vector3(0, -9.81f, 0);
	}

	public void ResetDamage() {
		life = maxLife;
	}

	public IEnumerator Setup() {
		Debug.Log("PLaneController        <<<<<<<<< SETUP() >>>>>>>> ");
		// Registers this component with the first SceneController_game found and takes its input
		// controller; a scene without one fails here.
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		sceneController.planeScript = (PlaneController)gameObject.GetComponent(typeof(PlaneController));
		inputController = sceneController.inputController;
		
		
		sceneController.smoothedTarget = smoothedPlane;
		
		elevatorCenterSetting_store = elevatorCenterSetting;
				
		planeSmoother = (PlaneSmoother)smoothedPlane.GetComponent(typeof(PlaneSmoother));
		sceneController.playerTrigger = gameObject.collider;
		// Undamaged baselines captured once, before any hit can change them; FlightDamage,
		// RepairFlightDamage and ResetMultiplayerLife scale from or restore these.
		starting_multiplayer_life = multiplayerLife;
		start_engineForce = engineForce;
		start_audio_max_pitch = audio_max_pitch;
		
		sceneController.inputController.proMode = proMode;
		
		
		stored_stab_drag = stabilizingDrag;
		
		
		// init +-/ buttons
		if(plusMinusInfos!=null && plusMinusInfos.Length>0) {
			// Loads saved trim values and pushes them into elevatorCenterSetting before the first
			// physics step.
			SetupPlusMinusInfos();
		}
		
		
		// Outside pro mode the input controller locks rudder and aileron channels according to
		// these flags.
		if (!proMode) inputController.SetupLocks(rudder_active, aileron_active);
		
		this_rigidbody.mass = mass;
		
		this_rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		if (applyCustomInertiaTensor) rigidbody.inertiaTensor = inertiaTensor_vector;

		// shift the COM (center of mass) of the plane...
		rigidbody.centerOfMass = centre;
		
		// From here drag starts from regDrag, not from the inspector value of drag.
		drag = regDrag;
		angularDrag = angDrag;
		// Starts at 1, so colliders[0] keeps colliding with this object's own collider while the
		// others ignore it.
		for (i = 1; i<colliders.Length; i++) Physics.IgnoreCollision(colliders[i], collider);
		if (canLandOnWater && waterOnly){
			if (wheels.Length >0)
				for (i = 0; i<wheels.Length; i++) wheels[i].gameObject.active = false;
		}
		StartCoroutine( AutoStuffSetup() );
		
		sceneController.vehicle_ready = true;
		
		// The body is released here, at the same moment the scene is told the vehicle is ready.
		this_rigidbody.isKinematic = false;
		ResetDamage();
			
		rigid_lock = !isDrone;
		
		
		if (isVtol) angDrag_orig = angDrag;
		
		
		// Intermediate takes precedence over pro when both flags are set; DroneSetMode also
		// updates lights and flags to match.
		if (isDrone){
			if (droneIntermediateMode) DroneSetMode(1);
			else if (droneProMode) DroneSetMode(2);
			else DroneSetMode(0);
		}
		// lock_pos and engine_on stay false for one second after the body is released.
		yield return new WaitForSeconds(1);
		lock_pos = true;

		engine_on = true;		
		Debug.Log("PLaneController        <<<<<<<<< SETUP() >>>>>>>> DONE");
	}

	/// <summary>
	/// Each value is stored under the vehicle resource name, "_/" and the entry name, plus a
	/// "_/hasBeenSaved" flag key; a saved value replaces the default, then every value is
	/// registered with the GUI and trim is recomputed.
	/// </summary>
	public void SetupPlusMinusInfos() {
		for (i=0; i<plusMinusInfos.Length; i++) {
			plusMinusInfos[i].save_name = sceneController.persis.vehicle_resource+"_/"+plusMinusInfos[i].name;
			if (PlayerPrefs.GetInt(plusMinusInfos[i].save_name+"_/hasBeenSaved")>0) {
				plusMinusInfos[i].hasBeenSaved = true;
				plusMinusInfos[i].actual_value = PlayerPrefs.GetFloat(plusMinusInfos[i].save_name);
			}		
			sceneController.main_gui.SetupPlusMinusValue(plusMinusInfos[i].id, plusMinusInfos[i].actual_value, plusMinusInfos[i].mod, gameObject);
		}
		UpdatePlusMinusConnections();
	}
	
	/// <summary>
	/// Reads the GUI value for every entry whose id matches, then recomputes trim and saves all
	/// entries.
	/// </summary>
	public void PlusMinusUpdate(int id) {
		for (i=0; i<plusMinusInfos.Length; i++) {
			if (plusMinusInfos[i].id == id) plusMinusInfos[i].actual_value = sceneController.main_gui.GetPlusMinusValue(id);
		}
		UpdatePlusMinusConnections();
	}
	
	/// <summary>
	/// Only entry 0 is used, negated: a value of 0.25 gives elevatorCenterSetting -0.25; the array
	/// must be non-empty, and every change is written to PlayerPrefs.
	/// </summary>
	public void UpdatePlusMinusConnections() {
		elevatorCenterSetting = plusMinusInfos[0].actual_value * -1;
		SavePlusMinusStatus();
	}
	
	/// <summary>
	/// Writes every current value and sets the saved flag only the first time for each entry.
	/// </summary>
	public void SavePlusMinusStatus() {
		for (i=0; i<plusMinusInfos.Length; i++) {
			PlayerPrefs.SetFloat(plusMinusInfos[i].save_name, plusMinusInfos[i].actual_value);
			if(!plusMinusInfos[i].hasBeenSaved) {
				PlayerPrefs.SetInt(plusMinusInfos[i].save_name+"_/hasBeenSaved", 1);
				plusMinusInfos[i].hasBeenSaved = true;
			}
		}
	}
		
	
	/// <summary>
	/// grounded is true if any wheel touches ground, or for drones if a ray along gravity hits
	/// within droneGroundCheckHeight; onRunway additionally needs speed under 3 m/s and wheel 0
	/// resting on a LandingZone_plane collider.
	/// </summary>
	public void GroundCheck() {
		grounded = false;
		onRunway = false;
		if (!canLandOnWater){
			for (i=0; i<wheels.Length; i++) if(wheels[i].isGrounded) grounded = true;
			if (isDrone && !grounded){
				grounded = Physics.Raycast(this_transform.position, Physics.gravity, droneGroundCheckHeight, droneHeightCheckMask.value);
				if (debugRays) Debug.DrawRay(this_transform.position, Physics.gravity.normalized*droneGroundCheckHeight, Color.yellow);
			}
		}
		if (grounded){
			if (rigidbody.velocity.magnitude < 3){
				// Only wheel 0 is tested for the landing strip, so it must be a wheel that touches
				// the strip.
				if (wheels.Length > 0 && wheels[0].GetGroundHit(out wheel_hit) && wheel_hit.collider.gameObject.CompareTag("LandingZone_plane")){
					onRunway = true;
					airstrip = (LandingStrip)wheel_hit.collider.gameObject.GetComponent(typeof(LandingStrip));
				
					// The start position is only captured once per controller; later runway stops
					// do not move it.
					if (!droneStartPosReg){
						droneStartPosReg = true;
						droneStartPosition = this_transform.position;
					}
				}
			}
		}
		else{
			if (onRunway) onRunway = false;
		}
	}
	
	/// <summary>
	/// watered is true when any floater reports floating; the smoother is only notified on a
	/// change, and water runway status comes from floater 0 only.
	/// </summary>
	public void WaterCheck() {
		prev_watered = watered;
		watered = false;
		onWaterRunway = false;
		for (i=0; i<floaters.Length; i++){
			if (floaters[i].floating){
				watered = true;
				if (water_splash) water_splash.particleEmitter.emit = true;
			}
		}
		
		// prev_watered holds last step's result so the smoother sees transitions, not every step.
		if (prev_watered != watered ) planeSmoother.Watered(watered);
		
		if (!watered && water_splash) water_splash.particleEmitter.emit = false;
		if (watered){
			if (rigidbody.velocity.magnitude < 3 && floaters[0].onWaterRunway){
				onWaterRunway = true;
				airstrip = floaters[0].runwayInfo;
			}
		}
	}
	
	/// <summary>
	/// Brakes along the horizontal velocity only, with deceleration brake × groundBrakeAccel, e.g.
	/// 0.6 × 8 = 4.8 m/s²; steered wheels are only turned while pitch input exceeds 0.25 in either
	/// direction.
	/// </summary>
	public void GroundPhysics() {
		// Braking
		velo = rigidbody.velocity;
		dir = this_transform.TransformDirection(Vector3.forward);
		
		flatDir = Vector3.Normalize(new Vector3(dir.x, 0, dir.z));
		flatVelo = new Vector3(velo.x, 0, velo.z);
		brakeForce = -flatVelo.normalized * brake * rigidbody.mass * groundBrakeAccel;
		this_rigidbody.AddForce(brakeForce);

		if (turning_wheels != null && turning_wheels.Length>0){
			if (pitchInput>0.25f || pitchInput<-0.25f){
				for (j=0; j<turning_wheels.Length; j++){
					Vector3 wheelAngles = wheels[turning_wheels[j]].gameObject.transform.localEulerAngles;
					// Steering angle is 10 degrees per unit of turnInput, so full input gives 10
					// degrees and half gives 5.
					wheelAngles.y = 0 + (20*(turnInput/2));
					wheels[turning_wheels[j]].gameObject.transform.localEulerAngles = wheelAngles;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets every engine's local angles to vtolEnginesRotVector × vl and records v_input as vl /
	/// max, so max must be non-zero; matching prop colliders are moved onto their engines.
	/// </summary>
	public void HandleVtolEngines(float vl, float max, float min) {
		if (!vtol_rot_recorder){
			start_vtol_rot = Vector3.zero;
			end_vtol_rot.x = vtolEnginesRotVector.x * vl;
			end_vtol_rot.y = vtolEnginesRotVector.y * vl;
			end_vtol_rot.z = vtolEnginesRotVector.z * vl;
			vtol_rot_recorder = true;
		}
		
		end_vtol_rot.x = vtolEnginesRotVector.x * vl;
		end_vtol_rot.y = vtolEnginesRotVector.y * vl;
		end_vtol_rot.z = vtolEnginesRotVector.z * vl;

		v_input = vl/max;

		for (i=0; i<vtolEngines.Length; i++){
			vtolEngines[i].localEulerAngles = end_vtol_rot;
		
			// Only engines with a corresponding entry in vtol_propsColliders have a collider to
			// move.
			if (vtol_propsColliders != null && vtol_propsColliders.Length > i){
				vtol_propsColliders[i].position = vtolEngines[i].position;
				vtol_propsColliders[i].rotation = vtolEngines[i].rotation;
			}
		}
	}

	/// <summary>
	/// Fixed-wing step: thrust along the nose, roll-dependent drag redistribution, quadratic drag,
	/// lift, a stabilizing couple, then elevator, rudder, roll and angular drag torques, all from
	/// the same step's velocity.
	/// </summary>
	public void AirPhysics() {
		// Engine
		thrustVector = this_transform.forward;
		this_rigidbody.AddForce(thrustVector * engineForce*throttle);

// Lerp Our Drag Back To Normal
		if (lerpToDrag && drag != regDrag) drag = Vector3.Lerp (drag, regDrag, Time.fixedDeltaTime*1);



		// dynamic drag value for more realistic flight
		forwardVelo = Vector3.Dot(this_rigidbody.velocity, this_transform.forward);
		sqrVelo = forwardVelo*forwardVelo;

		
		if (advancedDragCalc){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				// Left
				//normal at 0
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				// actual_rot becomes 1.2 − |roll| / 90: level gives 1.2, so drag.y = 1.2 regDrag.y
				// − 0.2 regDrag.x; at 90 degrees roll it is 0.2, so drag.y = 0.8 regDrag.x + 0.2
				// regDrag.y and the two axes largely swap.
				actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
				//left mod
				drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
				stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
				//right mod
				drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
				stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
			}
			else{
				// Right
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
				//left mod
				drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
				stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
				//right mod
				drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
				stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
			}
		}

		// drag
		dragDirection = this_transform.InverseTransformDirection(this_rigidbody.velocity);
		dragAndBrake = drag + new Vector3(0, 0, brakeDrag*brake);
		// Each local velocity component is multiplied by its drag coefficient and by total speed,
		// giving drag that grows with the square of speed; brake only adds to the forward axis.
		dragForces = -Vector3.Scale(dragDirection, dragAndBrake) * this_rigidbody.velocity.magnitude;
		this_rigidbody.AddForce(this_transform.TransformDirection(dragForces));




		// set lift force
		if (!grounded && !watered){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				//normal
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				// Lift factor is 1 level or inverted and falls to 0 at 90 degrees roll; at 30
				// degrees it is about 0.67.
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
			}
			else{
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
			}
			//lift
			this_rigidbody.AddRelativeForce(0, wingspan * actual_rot * (1.2f - throttle) , 0);
		}

		// stabilise yaw and pitch
		stabilizationForces = -Vector3.Scale(dragDirection, stabilizingDrag) * this_rigidbody.velocity.magnitude;
		this_rigidbody.AddForceAtPosition(this_transform.TransformDirection(stabilizationForces), this_transform.position - this_transform.forward*1);
		this_rigidbody.AddForceAtPosition(-(this_transform.TransformDirection(stabilizationForces)), this_transform.position + this_transform.forward*1);

       
        


// elevators 
        
        if (autoElevatorSystem){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				//normal
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
				// Trim scales with the same roll factor, so −0.25 at 60 degrees roll becomes about
				// −0.083.
				wanted_elevatorCenterSetting = elevatorCenterSetting * actual_rot;
			}
			else{
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
				// Negated while inverted so the trim keeps acting in the same world sense.
				wanted_elevatorCenterSetting = -elevatorCenterSetting * actual_rot;
			}
        }
        else wanted_elevatorCenterSetting = elevatorCenterSetting;
        
		
		
		// At 20 m/s forward, elevator 0.3, full pitch input and trim −0.25, the torque is 400 ×
		// 0.3 × 0.75 = 90 about the right axis.
		this_rigidbody.AddTorque(this_transform.right * sqrVelo * elevator * (pitchInput + wanted_elevatorCenterSetting));
		this_rigidbody.AddTorque(this_transform.up * sqrVelo * rudder * turnInput);
		
		
		//advanced rudder
		if (advRudder){
			if (proMode){
				// Yaw input also rolls the vehicle, at ailerons gain divided by advRudder_div.
				this_rigidbody.AddTorque(-this_transform.forward * sqrVelo * ailerons * (turnInput / advRudder_div));
			}
		}		
		
		// roll control - currently only in air
		if (!grounded && !watered) this_rigidbody.AddTorque(-transform.forward * sqrVelo * ailerons * rollInput);

		// Angular drag works like linear drag: each local angular velocity component times its
		// coefficient and total angular speed.
		angDragDirection = this_transform.InverseTransformDirection(this_rigidbody.angularVelocity);
		angDragForces = -Vector3.Scale(angDragDirection, angDrag) * this_rigidbody.angularVelocity.magnitude;
		this_rigidbody.AddTorque(this_transform.TransformDirection(angDragForces));
	}

	/// <summary>
	/// VTOL step: angular drag stiffens at low forward speed, thrust follows the engine direction,
	/// and engine-driven terms blend in with vtolMultiplier × throttle while wing lift and trim
	/// fade out.
	/// </summary>
	public void VtolPhysics() {
		if (forwardVelo < 30){
			// Below 30 m/s forward speed angular drag is scaled up: at rest x gets 75× and y 50×
			// their original values, at 15 m/s half of that.
			angDrag.x = angDrag_orig.x * 75 * (1 - (forwardVelo / 30));
			angDrag.y = angDrag_orig.y * 50 * (1 - (forwardVelo / 30));
		}
		else{
			angDrag.x = angDrag_orig.x;
			angDrag.y = angDrag_orig.y;
		}




		if (applyCustomInertiaTensor) rigidbody.inertiaTensor = inertiaTensor_vector;

		// drag
		dragDirection = this_transform.InverseTransformDirection(this_rigidbody.velocity);
		dragAndBrake = drag + new Vector3(0, 0, brakeDrag*brake);
		dragForces = -Vector3.Scale(dragDirection, dragAndBrake) * this_rigidbody.velocity.magnitude;
		this_rigidbody.AddForce(this_transform.TransformDirection(dragForces));
		
		
		angDragDirection = this_transform.InverseTransformDirection(this_rigidbody.angularVelocity);
		angDragForces = -Vector3.Scale(angDragDirection, angDrag) * this_rigidbody.angularVelocity.magnitude;
		this_rigidbody.AddTorque(this_transform.TransformDirection(angDragForces));
		
		// The torque accumulator is cleared each step because every control term below adds into
		// it.
		actualTorque_vector = Vector3.zero;
		rigidbody.centerOfMass = centre;
		
		// Engine
		if (vtolUseRightTrhustVector) thrustVector = vtolEngines[0].right;
		else thrustVector = -vtolEngines[0].forward;
		
		// Works out to twice v_input clamped to 0..1: 0.3 gives 0.6, and 0.5 or more gives 1.
		vtolMultiplier = ((v_input-0.5f) + 0.5f) / 0.5f;
		if (vtolMultiplier < 0) vtolMultiplier = 0;
		if (vtolMultiplier >1) vtolMultiplier = 1;
		// Thrust ranges from 0.73 × engineForce × throttle with v_input 0 to 1.03 × with v_input
		// 1, applied at vtolCenter, so an offset centre adds torque.
		this_rigidbody.AddForceAtPosition(thrustVector * (engineForce*(0.7f+(0.3f * (0.1f+v_input)))) * throttle, this_transform.TransformPoint(vtolCenter));


		forwardVelo = Vector3.Dot(this_rigidbody.velocity, this_transform.forward);
		sqrVelo = forwardVelo*forwardVelo;
		
		if (advancedDragCalc){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				// Left
				//normal at 0
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
				//left mod
				drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
				stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
				//right mod
				drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
				stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
			}
			else{
				// Right
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
				//left mod
				drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
				stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
				//right mod
				drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
				stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
			}
		}


		
		// set lift force
		if (!grounded && !watered){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				//normal
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
			}
			else{
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
			}
			//lift
			this_rigidbody.AddRelativeForce(0, wingspan * actual_rot * (1.2f - throttle) * (1 - vtolMultiplier * throttle) , 0);
		}


// elevators 

        
        if (autoElevatorSystem){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				//normal
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
				wanted_elevatorCenterSetting = elevatorCenterSetting * actual_rot;
			}
			else{
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
				wanted_elevatorCenterSetting = -elevatorCenterSetting * actual_rot;
			}
        }
        else wanted_elevatorCenterSetting = elevatorCenterSetting;
        
		
		// Pitch authority combines the aerodynamic term with an engine term, mass × vtolMultiplier
		// × clamp(0.3 + throttle) × pitch multiplier, and trim fades out as the engines take over.
		actualTorque_vector.x += (sqrVelo * elevator + mass * (vtolMultiplier * Mathf.Clamp01(0.3f + throttle)) * vtol_vertEngines_multipliers_pitch) * (pitchInput + wanted_elevatorCenterSetting * (1 - vtolMultiplier * throttle));
		
		
		//advanced rudder
		if (advRudder){
			if (proMode){
				// The yaw-to-roll coupling only applies at 30 m/s or more forward speed.
				if (forwardVelo >=30) actualTorque_vector.z += sqrVelo * ailerons * (turnInput / advRudder_div) * (1 - vtolMultiplier * throttle) * -1;
			}
		}
		
		
		// In hover, nozzle value above 0.7 and below 30 m/s, yaw comes from engine thrust, mass ×
		// 45 × throttle × turnInput, instead of rudder airflow.
		if (v_input > 0.7f && forwardVelo < 30) actualTorque_vector.y += mass * 45 * throttle * turnInput;
		else actualTorque_vector.y += sqrVelo * rudder * turnInput;
		
		
		// roll control - currently only in air
		if (!grounded && !watered) actualTorque_vector.z += (sqrVelo * ailerons * -1 + mass * (vtolMultiplier * throttle) * vtol_vertEngines_multipliers_bank * -1) * rollInput;
		
		
		this_rigidbody.AddRelativeTorque(actualTorque_vector);

		
		// stabilise yaw and pitch
		stabilizationForces = -Vector3.Scale(dragDirection, stabilizingDrag) * this_rigidbody.velocity.magnitude;
		this_rigidbody.AddForceAtPosition(this_transform.TransformDirection(stabilizationForces), this_transform.position - this_transform.forward*1);
		this_rigidbody.AddForceAtPosition(-this_transform.TransformDirection(stabilizationForces), this_transform.position + this_transform.forward*1);
	}


	/// <summary>
	/// Thrust-along-up drone model with the VTOL aerodynamic terms, ending by clamping local
	/// rotation to the intermediate limits; pitch and roll engine terms use throttle directly
	/// rather than vtolMultiplier.
	/// </summary>
	public void DronePhysics_v1() {
		if (applyCustomInertiaTensor) rigidbody.inertiaTensor = inertiaTensor_vector;
		// drag
			dragDirection = this_transform.InverseTransformDirection(this_rigidbody.velocity);
			dragAndBrake = drag + new Vector3(0, 0, brakeDrag*brake);
			dragForces = -Vector3.Scale(dragDirection, dragAndBrake) * this_rigidbody.velocity.magnitude;
			this_rigidbody.AddForce(this_transform.TransformDirection(dragForces));
		
		
			angDragDirection = this_transform.InverseTransformDirection(this_rigidbody.angularVelocity);
			angDragForces = -Vector3.Scale(angDragDirection, angDrag) * this_rigidbody.angularVelocity.magnitude;
			this_rigidbody.AddTorque(this_transform.TransformDirection(angDragForces));
			if (debugRays) Debug.DrawRay(this_transform.position, this_transform.TransformDirection(angDragForces), Color.blue);
			
			actualTorque_vector = Vector3.zero;
			rigidbody.centerOfMass = centre;
			
			// Engine
			thrustVector = this_transform.up;
			this_rigidbody.AddForceAtPosition(thrustVector * (engineForce*throttle), this_transform.TransformPoint(vtolCenter), ForceMode.Force);
			if (debugRays) Debug.DrawRay(this_transform.TransformPoint(vtolCenter), thrustVector * (engineForce*throttle), Color.red);

			forwardVelo = Vector3.Dot(this_rigidbody.velocity, this_transform.forward);
			sqrVelo = forwardVelo*forwardVelo;
			
			if (advancedDragCalc){
				if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
					// Left
					//normal at 0
					actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
					actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
					//left mod
					drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
					stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
					//right mod
					drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
					stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
				}
				else{
					// Right
					//normal at 180
					actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
					actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
					//left mod
					drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
					stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
					//right mod
					drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
					stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
				}
			}
		
	
			
			// set lift force
			if (!grounded && !watered){
				if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
					//normal
					actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
					actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
				}
				else{
					//normal at 180
					actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
					actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
				}
				//lift
				this_rigidbody.AddRelativeForce(0, wingspan * actual_rot * (1.2f - throttle) * (1 - vtolMultiplier * throttle) , 0);
			}
	
	
	// elevators 
	        
	        
	        if (autoElevatorSystem){
				if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
					//normal
					actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
					actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
					wanted_elevatorCenterSetting = elevatorCenterSetting * actual_rot;
				}
				else{
					//normal at 180
					actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
					actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
					wanted_elevatorCenterSetting = -elevatorCenterSetting * actual_rot;
				}
	        }
	        else wanted_elevatorCenterSetting = elevatorCenterSetting;
	        
			actualTorque_vector.x += (sqrVelo * elevator + mass * Mathf.Clamp01(0.3f + throttle) * vtol_vertEngines_multipliers_pitch) * (pitchInput + wanted_elevatorCenterSetting * (1 - throttle));
			
			
			//advanced rudder
			if (advRudder){
				if (proMode){
					if (forwardVelo >=30) actualTorque_vector.z += sqrVelo * ailerons * (turnInput / advRudder_div) * (1 - throttle) * -1;
				}
			}
			
			
			if (v_input > 0.7f && forwardVelo < 30) actualTorque_vector.y += mass * 45 * throttle * turnInput;
			else actualTorque_vector.y += sqrVelo * rudder * turnInput;
			
			
			// roll control - currently only in air
			if (!grounded && !watered) actualTorque_vector.z += (sqrVelo * ailerons * -1 + mass * throttle * vtol_vertEngines_multipliers_bank * -1) * rollInput;
			
			
			this_rigidbody.AddRelativeTorque(actualTorque_vector);
	
			
			// stabilise yaw and pitch
			stabilizationForces = -Vector3.Scale(dragDirection, stabilizingDrag) * this_rigidbody.velocity.magnitude;
			this_rigidbody.AddForceAtPosition(this_transform.TransformDirection(stabilizationForces), this_transform.position - this_transform.forward*1);
			this_rigidbody.AddForceAtPosition(-this_transform.TransformDirection(stabilizationForces), this_transform.position + this_transform.forward*1);
	
		Quaternion clRot = this_transform.localRotation;
		// Rotation is clamped after all forces are queued, so each step ends inside
		// droneMedRotLimits on the first and third axes.
		this_transform.localRotation = FQuaternion.Clamp(clRot, droneMedRotLimits, noLimits, droneMedRotLimits);
	}

	/// <summary>
	/// Drone step: quadratic drag, then either rate-torque acro control or self-levelling with
	/// height hold, then thrust along local up at the centre of mass, vertical speed clamping,
	/// lift, drag redistribution and the stabilizing couple.
	/// </summary>
	public void DronePhysics() {
		// Hover throttle estimate: mass 1.5, gravity 9.81 and engineForce 30 give about 0.49; an
		// engine too weak to hover saturates at 1.
		nThrottle = Mathf.Clamp01(this_rigidbody.mass * -Physics.gravity.y / engineForce);
		posY = this_transform.position.y;

		droneFwd = this_transform.forward;
		droneUp = this_transform.up;
		
		worldRot = this_transform.rotation;
		invRotation = Quaternion.Inverse(worldRot);
		droneVelocity = this_rigidbody.velocity;
		// Multiplying by the inverse rotation converts world velocity into local axes, the same
		// result as InverseTransformDirection.
		dragDirection = invRotation * droneVelocity;
		dragAndBrake = drag;
		dragAndBrake.z += brakeDrag * brake;
		
		droneSpeed = droneVelocity.magnitude;
		droneAngSpeed = this_rigidbody.angularVelocity.magnitude;
		dragForces = -Vector3.Scale(dragDirection, dragAndBrake) * droneSpeed;
		this_rigidbody.AddForce(worldRot * dragForces);

		angDragDirection = invRotation * this_rigidbody.angularVelocity;
		angDragForces = -Vector3.Scale(angDragDirection, angDrag) * droneAngSpeed;
		this_rigidbody.AddTorque(worldRot * angDragForces);
		
		if (debugRays) Debug.DrawRay(this_transform.position, worldRot * angDragForces, Color.blue);

		// Acro mode: inputs map straight to torques scaled by droneProModeAgility, only while
		// airborne, with no levelling or rotation clamp.
		if (droneProMode && !droneProModeChina){
			if (!grounded && !watered){
				actualTorque_vector.Set(0, 0, 0); // reset prev results
				actualTorque_vector.x += droneProModeAgility * pitchInput;
				actualTorque_vector.y += droneProModeAgility * turnInput;
				actualTorque_vector.z -= droneProModeAgility * rollInput;
				this_rigidbody.AddRelativeTorque(actualTorque_vector);
			}

			// Throttle never drops below 0.8 × droneDescendThrottleMod × nThrottle, about 0.76 of
			// hover with the defaults.
			throttle = Mathf.Max(0.8f * droneDescendThrottleMod * nThrottle, droneThrottle);
		}
		else{


			// Easy mode is neither intermediate nor pro; go-home logic and height hold only run in
			// it, which is why DroneToggleGoHome forces mode 0.
			bool easyMode = (!droneIntermediateMode && !droneProMode);


			// Attitude control runs in the air, and also on the ground while go-home is active.
			if (!grounded && !watered || droneGoHome){
				worldUp= Vector3.up;

				fwd = droneFwd;
				// The heading used for tilting is the nose projected onto the horizontal plane.
				fwd.y = 0;
				
				
				if (easyMode && !droneGoHome){
					if (sceneController.cameraController.cameraMode == 2){
						camPos = sceneController.cameraController.camera.transform.position;
						fwd = this_transform.position - camPos;
						fwd.y = 0;
						// mul is squared distance over squared radius: at 20 from the camera with
						// radius 40, mul = 0.25 and pitchInput = 0.2 + 0.8 × 0.9375 = 0.95,
						// pushing the drone away from the camera.
						float mul = fwd.sqrMagnitude / (droneSafeZoneRadius*droneSafeZoneRadius);
						if (mul <= 1) pitchInput = Mathf.Lerp(0.2f, 1, 1-mul*mul);
					}
				}
				fwd.Normalize();

				
				// Cross(fwd, up) points to the drone's left (fwd +z gives −x); wantedUp subtracts
				// it, so positive roll input tilts the up vector toward +x and banks right.
				right = Vector3.Cross(fwd, worldUp);
				
				if(easyMode){
					if (droneGoHome){
						pitchInput = 0;
						rollInput = 0;
						turnInput = 0;
						if (droneGoHomeStatus == 0){
							// Climb phase: with start height 0, safe height 0.5 and max 180, the
							// target is 90 and the state advances once the drone is above 86.
							wantedHeight = droneStartPosition.y + droneSafeHeight * droneMaxHeight;
							droneThrottle = droneSafeHeight;
							if (posY >= wantedHeight - droneHeightTolerance) droneGoHomeStatus = 1;
						}
						else if (droneGoHomeStatus == 1){
							// Horizontal vector to home; flying continues while speed is at least
							// 6 or the squared distance exceeds 2.
							dir = droneStartPosition - this_transform.position;
							dir.y = 0;
							if (droneSpeed >= 6 || dir.sqrMagnitude > 2){
								// Speed limit toward home is 48 × clamp(dist² / 512, 0.05, 1):
								// full 48 from about 22.6 units out, 24 at 16 units, 2.4 when very
								// close.
								float brakeMod = Mathf.Clamp(dir.sqrMagnitude/512, 0.05f, 1);
								if (droneSpeed >= 48 * brakeMod){
									// Above the speed limit inputs are zeroed so the
									// velocity-cancelling block below tilts the drone against its
									// motion.
									pitchInput = 0;
									rollInput = 0;
								}
								else{
									dir.Normalize();
									pitchInput = Vector3.Dot(fwd, dir);
									rollInput = -Vector3.Dot(right, dir);
								}
								droneThrottle = droneSafeHeight;
							}
							else{
								// Close enough and slow enough: switch to descending with zero
								// throttle.
								droneGoHomeStatus = 2;
								droneThrottle = 0;
							}
						}
						else if (droneGoHomeStatus == 2){
							droneThrottle = 0;
						}
					}

					// Any axis with zero input is driven against horizontal velocity: speed is
					// capped at 24 and divided by 24, so 12 m/s straight ahead gives pitchInput
					// −0.5.
					if (pitchInput == 0 || rollInput == 0){
						dir = droneVelocity;
						dir.y = 0;
						dir = Vector3.ClampMagnitude(dir, 24);
						dir /= 24;
						
						if (pitchInput == 0) pitchInput = -Vector3.Dot(dir, fwd);
						if (rollInput == 0) rollInput = Vector3.Dot(dir, right);
					}
					// Easy mode scales both tilt inputs by droneSafeModeInputMod before building
					// the wanted up vector.
					wantedUp = (worldUp + fwd*elevator*pitchInput*droneSafeModeInputMod - right*ailerons*rollInput*droneSafeModeInputMod);
				}
				else wantedUp = (worldUp + fwd*elevator*pitchInput - right*ailerons*rollInput);
				

				wantedUp.Normalize();

				// Rotation that would bring the current up vector onto the wanted one, combined
				// below with a yawed forward.
				wantedRot = Quaternion.FromToRotation(droneUp, wantedUp);
				
				
				// Yaw turns the forward vector about the current up by rudder × turnInput ×
				// fixedDeltaTime per step.
				wantedForward = Quaternion.AxisAngle(droneUp, rudder*turnInput*Time.fixedDeltaTime) * droneFwd;
				
				//rotations
				this_transform.rotation = Quaternion.Lerp(this_transform.rotation, wantedRot * Quaternion.LookRotation(wantedForward), (droneAgility) * Time.fixedDeltaTime);
			}
			

			
			if (easyMode){

				// Height hold target from droneThrottle; during go-home the throttle was set to
				// droneSafeHeight or 0.
				wantedHeight = droneStartPosition.y + droneThrottle * droneMaxHeight;

				if (posY >= wantedHeight - droneHeightTolerance || (droneGoHome && droneGoHomeStatus == 2)){
					if (posY <= wantedHeight + droneHeightTolerance){
						// Inside the band throttle is set to hover, or 0.95 of hover when
						// droneThrottle is zero so a resting target settles down slowly.
						wThrottle = droneThrottle <= 0 ? 0.95f * nThrottle : nThrottle;
						if (droneThrottle > 0){
							if (!this_rigidbody.isKinematic){
								float newVelo = this_rigidbody.velocity.y * droneHeightReachDamp;
								Vector3 alt_velo = this_rigidbody.velocity;
								alt_velo.y = newVelo;
								
								this_rigidbody.velocity = alt_velo;
							}
						}
						// Reaching ground level in descent state 2 ends go-home through
						// DroneToggleGoHome.
						if (droneGoHome){
							if (droneGoHomeStatus == 2){
								DroneToggleGoHome();
							}
						}
					}
					else{
						// Above the band throttle eases from hover toward droneDescendThrottleMod
						// × hover by the excess height fraction: 108 up with max 180 and target
						// 0.5 gives 0.1, so 0.995 of hover.
						wThrottle = Mathf.Lerp(nThrottle, droneDescendThrottleMod * nThrottle, Mathf.Max(0, (posY-droneStartPosition.y) / droneMaxHeight - droneThrottle));
					}
				}else{
					if (droneThrottle > 0){
						// Below the band the lerp parameter is always zero, so the target is
						// droneAscendThrottleMod × hover, 2 × 0.49 = 0.98; with droneThrottle 0
						// wThrottle keeps last step's value.
						wThrottle = Mathf.Lerp(droneAscendThrottleMod * nThrottle, nThrottle, Mathf.Max(0, (posY-droneStartPosition.y) / droneMaxHeight - droneThrottle));
					}
				}
				wThrottle = Mathf.Clamp01(wThrottle);
				// Throttle moves 30% of the way to the target per step at rate 15 and a 0.02 s
				// step.
				throttle = Mathf.Lerp(throttle, wThrottle, droneAutoThrottleLerp * Time.fixedDeltaTime);
			}else{
				// Intermediate and pro China modes use droneThrottle directly with a floor of 0.9
				// × droneDescendThrottleMod × hover.
				throttle = Mathf.Max(0.9f * droneDescendThrottleMod * nThrottle, droneThrottle);
			}


	        // Each self-levelling mode ends the step clamped to its own tilt limits on the first
	        // and third axes.
	        clRot = this_transform.localRotation;
	        
			if (easyMode){
				this_transform.localRotation = FQuaternion.Clamp(clRot, droneBegRotLimits, noLimits, droneBegRotLimits);
			}
			else if (droneIntermediateMode){
				this_transform.localRotation = FQuaternion.Clamp(clRot, droneMedRotLimits, noLimits, droneMedRotLimits);
			}
			else {
				this_transform.localRotation = FQuaternion.Clamp(clRot, droneProChinaRotLimits, noLimits, droneProChinaRotLimits);
			}
		}
		thrustVector = droneUp;
		
		
		droneThrustForce = thrustVector;
		droneThrustForce *= engineForce*throttle;
		// Thrust acts at the world centre of mass, so it produces no torque whatever centre is
		// set.
		this_rigidbody.AddForceAtPosition(droneThrustForce, this_rigidbody.worldCenterOfMass, ForceMode.Force);
		if (debugRays) Debug.DrawRay(this_rigidbody.worldCenterOfMass, droneThrustForce, Color.red);

		// Vertical speed is clamped by mode using the velocity sampled at the start of the step:
		// intermediate with 8 turns −10 into −8; pro without China has no clamp.
		if (droneProMode){
			if (droneProModeChina){
				vDir = Mathf.Sign(droneVelocity.y);
				vLim = vDir <= 0 ? droneProChinaVelVertClamp.x : droneProChinaVelVertClamp.y;
				if (Mathf.Abs(droneVelocity.y) > vLim){
					float newVelo = vDir * vLim;
					Vector3 alt_velo = this_rigidbody.velocity;
					alt_velo.y = newVelo;
					
					this_rigidbody.velocity = alt_velo;
				}
			}
		}
		else if (droneIntermediateMode){
			vDir = Mathf.Sign(droneVelocity.y);
			vLim = vDir <= 0 ? droneMedVelVertClamp.x : droneMedVelVertClamp.y;
			if (Mathf.Abs(droneVelocity.y) > vLim){
				float newVelo = vDir * vLim;
				Vector3 alt_velo = this_rigidbody.velocity;
				alt_velo.y = newVelo;
				
				this_rigidbody.velocity = alt_velo;
			}
		}
		else{
			vDir = Mathf.Sign(droneVelocity.y);
			vLim = vDir <= 0 ? droneBegVelVertClamp.x : droneBegVelVertClamp.y;
			if (Mathf.Abs(droneVelocity.y) > vLim){
				float newVelo = vDir * vLim;
				Vector3 alt_velo = this_rigidbody.velocity;
				alt_velo.y = newVelo;
				
				this_rigidbody.velocity = alt_velo;
			}
		}


		forwardVelo = Vector3.Dot(droneVelocity, droneFwd);
		sqrVelo = forwardVelo*forwardVelo;


		// set lift force
		if (!grounded && !watered){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				//normal
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
			}
			else{
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1- (actual_rot * Mathf.Sign(actual_rot)) / 90;
			}
			//lift
			this_rigidbody.AddRelativeForce(0, wingspan * actual_rot * (1.2f - throttle) * (1 - vtolMultiplier * throttle) , 0);
		}
		
		if (advancedDragCalc){
			if (this_transform.localEulerAngles.z <=90 || this_transform.localEulerAngles.z >=270){
				// Left
				//normal at 0
				actual_rot = Mathf.DeltaAngle(0,this_transform.localEulerAngles.z);
				actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
				//left mod
				drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
				stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
				//right mod
				drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
				stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
			}
			else{
				// Right
				//normal at 180
				actual_rot = Mathf.DeltaAngle(180,this_transform.localEulerAngles.z);
				actual_rot = 1.2f - (actual_rot * Mathf.Sign(actual_rot)) / 90;
				//left mod
				drag.y = regDrag.x * (1 - actual_rot) + regDrag.y * actual_rot;
				stabilizingDrag.y = stored_stab_drag.x * (1 - actual_rot) + stored_stab_drag.y * actual_rot;
				//right mod
				drag.x = regDrag.y * (1 - actual_rot) + regDrag.x * actual_rot;
				stabilizingDrag.x = stored_stab_drag.y * (1 - actual_rot) + stored_stab_drag.x * actual_rot;
			}
		}

		// stabilise yaw and pitch
		stabilizationForces = -Vector3.Scale(dragDirection, stabilizingDrag) * droneSpeed;
		this_rigidbody.AddForceAtPosition(worldRot * stabilizationForces, this_transform.position - droneFwd);
		this_rigidbody.AddForceAtPosition(-(worldRot * stabilizationForces), this_transform.position + droneFwd);
	}
	
	
	/// <summary>
	/// mode % 3 keeps values 0..2, but a negative input stays negative and matches no case, leaving
	/// flags unchanged and every light off. During go-home the mode is only stored for later.
	/// </summary>
	public int DroneSetMode(int mode) {
		mode %= 3;
		
		if (droneGoHome){
			droneGoHomeSavedMode = mode;		
			return mode;
		}
		mode = Internal_DroneSetMode(mode);
		if (droneStatusLights != null){
			for (int i = 0; i<droneStatusLights.Length; i++){
				if (droneStatusLights[i] != null){
					if (i != mode) droneStatusLights[i].SetActive(false);
					else droneStatusLights[i].SetActive(true);
				}
			}
		}
		SetDroneLights(mode);
		return mode;
	}
	
	/// <summary>
	/// Colours every renderer named ModeLight under the parent: green for 0, blue for 1, magenta
	/// for 2, and the default transparent black for anything else; the transform needs a parent.
	/// </summary>
	public void SetDroneLights(int mode) {
		
		Color color = default(Color);
		
		
		Renderer[] rendList = transform.parent.GetComponentsInChildren<Renderer>();
		
		switch(mode){
			case 0:
				color = Color.green;
			break;

			case 1:
				color = Color.blue;
			break;
			
			case 2:
				color = Color.magenta;
			break;
		}
			
		for (int i = 0; i<rendList.Length; i++){
			if (rendList[i].name == "ModeLight"){
				rendList[i].material.color = color;
			}
		}
		
		Debug.LogWarning(mode + " : "+color);
	}
	
	
	
	/// <summary>
	/// Sets the two mode flags only; it does not touch lights, so callers that need lights go
	/// through DroneSetMode.
	/// </summary>
	private int Internal_DroneSetMode(int mode) {
		switch(mode){
			case 0:
				droneProMode = false;
				droneIntermediateMode = false;
			break;

			case 1:
				droneProMode = false;
				droneIntermediateMode = true;
			break;
			
			case 2:
				droneProMode = true;
				droneIntermediateMode = false;
			break;
			
		}
		
		return mode;
	}
	
	
	/// <summary>
	/// Pro wins when both flags are set, matching the order checked in DronePhysics.
	/// </summary>
	public int DroneGetMode() {
		if (!droneProMode && !droneIntermediateMode) return 0;
		else if (!droneProMode && droneIntermediateMode) return 1;
		else return 2;
	}
	
	
	/// <summary>
	/// Arriving home while go-home is active ends it and restores the saved mode with zero
	/// throttle; otherwise the flag toggles, entering saves the mode, starts at status 0 and forces
	/// easy mode, since go-home only runs in the easy mode branch.
	/// </summary>
	public bool DroneToggleGoHome() {
		if (IsDroneHome() && droneGoHome){
			droneGoHome = false;
			droneGoHomeStatus = 2;
			droneThrottle = 0;
			Internal_DroneSetMode(droneGoHomeSavedMode);
		}
		else{
			droneGoHome = !droneGoHome;
			if (droneGoHome){
				droneGoHomeStatus = 0;
				
				droneGoHomeSavedMode = DroneGetMode();
				Internal_DroneSetMode(0);
			}
			else{
				Internal_DroneSetMode(droneGoHomeSavedMode);
			}
		}
		return droneGoHome;
	}
	
	
	public bool IsDroneHome() {
		// Home means touching ground or water within squared distance 700, about 26.5 units, of
		// droneStartPosition.
		return ((grounded || watered) && (droneStartPosition - this_transform.position).sqrMagnitude < 700);
	}

	/// <summary>
	/// Water braking matches GroundPhysics but with half the deceleration and no wheel steering.
	/// </summary>
	public void WaterPhysics() {
		// Braking
		velo = this_rigidbody.velocity;
		dir = this_transform.TransformDirection(Vector3.forward);
		
		flatDir = Vector3.Normalize(new Vector3(dir.x, 0, dir.z));
		flatVelo = new Vector3(velo.x, 0, velo.z);
		brakeForce = -flatVelo.normalized * brake * this_rigidbody.mass * (groundBrakeAccel/2);
		this_rigidbody.AddForce(brakeForce);

	}
	
	
	/// <summary>
	/// Levels pitch at rate 1 and roll at rate 5 per second toward zero, one axis at a time so the
	/// second read sees the first change.
	/// </summary>
	public void WaterRecenter() {
		// X
		float wFromRot = Mathf.LerpAngle(transform.localEulerAngles.x, 0, Time.deltaTime * 1);
		Vector3 wCurRot = this_transform.localEulerAngles;
		wCurRot.x = wFromRot;
		this_transform.localEulerAngles = wCurRot;
		
		// Z
		wFromRot = Mathf.LerpAngle(transform.localEulerAngles.z, 0, Time.deltaTime * 5);
		wCurRot = this_transform.localEulerAngles;
		wCurRot.z = wFromRot;
		this_transform.localEulerAngles = wCurRot;

	}
	
	// Runs every physics update to gather input 
	// and apply simulated forces to the rigidbody
	public void FixedUpdate() {


		// Nothing is read or simulated until Start has set play; while false all inputs are held
		// at zero.
		if (play) {	
			// get input
			if (sceneController.radio_signal > 0 || radioOff){
				// During drone go-home the inputs are left to DronePhysics instead of being
				// overwritten from the controller.
				if (!isDrone || !droneGoHome){
					pitchInput = inputController.elevator_input;
					rollInput = inputController.roll_input;
					if (engine_on) thrustInput = inputController.thrust_input;
					else thrustInput = 0;
					if (proMode) turnInput = inputController.turn_input;
				}
			}
			else{
				pitchInput=0;
				rollInput=0;
				thrustInput=0;
				turnInput=0;
				// Loss of signal starts go-home once, after the three-second grace period; the
				// flag being set stops repeat calls.
				if (!droneGoHome && Time.time>droneGOHome_startTimer){
					DroneToggleGoHome();
				}
			}
			
			GroundCheck();
			if (canLandOnWater) WaterCheck();
			
			if (!throttleLock){
				if (isDrone){
					if (!droneGoHome){
						// Drones only store the wanted throttle here; DronePhysics turns it into
						// the actual throttle.
						droneThrottle = Mathf.Clamp01(thrustInput);
					}
				}
				else{
					throttle = Mathf.Clamp01(thrustInput);
				}
			}
			else{
				droneThrottle = 0;
				throttle = 0;
			}
			// Brake engages automatically below 0.2 thrust input on ground or water.
			if (thrustInput<0.2f && (grounded || watered)) brake = 0.6f;
			else brake = 0;

			if (!isVtol && !isDrone) AirPhysics();
			else if (isVtol) VtolPhysics();
			else if (isDrone) DronePhysics();
			
			// Turbulence is applied after the main physics path, and skipped while grounded.
			if (turbolence) Turbolence();
		
			// Water
			if (watered) WaterPhysics();
			if (watered){
				if (rigidbody.velocity.magnitude < 3){
					// Slow floating vehicles are levelled toward zero pitch and roll.
					WaterRecenter();
				}
			}
			
			// Ground
			if (grounded) GroundPhysics();
		}
		else {
			pitchInput=0;
			rollInput=0;
			thrustInput=0;
			turnInput=0;
		}
	}

	public void LateUpdate() {
		if (play) {
		
			// Publishes health and battery to the scene's player info every frame, then lets it
			// normalize them.
			sceneController.playerInfo.battery = battery;
			sceneController.playerInfo.life = life;
			sceneController.playerInfo.max_batt = batteryFull;
			sceneController.playerInfo.maxLife = maxLife;
			sceneController.playerInfo.MyNormalize();
	
			actual_speed = this_rigidbody.velocity.magnitude;
			actual_speedAngular = this_rigidbody.angularVelocity.magnitude;
			

			HandleTrail();
		
			// A slow, idle, grounded vehicle has its X and Y rotation frozen; below 0.5 m/s after
			// lock_pos it also becomes kinematic until speed or thrust returns.
			if (rigid_lock){
				if (actual_speed < 1 && thrustInput < 0.2f){
					if (!watered && grounded){
						if (!frozen){
							frozen = true;
							this_rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
						}
					
						if (actual_speed < 0.5f && lock_pos && grounded) this_rigidbody.isKinematic = true;
					}
					else if (watered){
						this_rigidbody.freezeRotation = true;
					}
				}
				else if (!watered && frozen){
					frozen = false;
				
					// The frozen state is undone only when it was set, restoring full dynamics
					// before the next physics step.
					if (this_rigidbody.isKinematic) this_rigidbody.isKinematic = false;
					this_rigidbody.constraints = RigidbodyConstraints.None;
				}
				else{
					this_rigidbody.freezeRotation = false;
				}
			}
			
			// A landing is checked while resting on a land or water runway below 1 m/s.
			if (!landed && (onRunway || onWaterRunway) && actual_speed < 1){
				LandCheck();
			}
			//take off
			else if (landed && actual_speed >= 3 && !grounded){
				take_off_n++;
				// Take-off fires on the 26th consecutive frame of moving at 3 m/s or more off the
				// ground.
				if (take_off_n > 25){
					TakeOff();
				}
			}
			else{
				take_off_n = 0;
			}

			if (!isDrone){
				// Pitch rises from 1 at idle to 2.5 at full throttle with the default 1.5; drones
				// start at 0.8.
				audio.pitch = 1 + audio_max_pitch * throttle; // engine noise
				audio.volume = audio_max_vol * throttle;
			}
			else{
				audio.pitch = 0.8f + audio_max_pitch * throttle; // engine noise
				audio.volume = audio_max_vol * throttle;
			}
		
		
			// radio signal handling
				radio_signal = radio_range * sceneController.radio_signal_modifier - Vector3.Distance(this_transform.position, sceneController.actual_radio_holder.transform.position);
				// Signal is the remaining distance before the range limit, normalized by that
				// limit: range 50, modifier 1 and distance 40 give 0.2; it goes negative beyond
				// the range.
				sceneController.radio_signal = radio_signal/(radio_range * sceneController.radio_signal_modifier);
			// The warning is shown once per drop below 0.2 and re-armed when the signal recovers.
			if (sceneController.radio_signal < 0.2f && !signal_message_check){
				StartCoroutine( sceneController.main_gui.OnScreenMessageRedDisplay("WARNING : LOW SIGNAL", 4) );
				signal_message_check = true;
			}
			if (signal_message_check && sceneController.radio_signal >= 0.2f) signal_message_check = false;
		}
	}



	/// <summary>
	/// Zeroing drag here is undone only through ActivateSmoother or lerpToDrag.
	/// </summary>
	public void DeactivateSmoother() {
		drag = Vector3.zero;
		planeSmoother.enabled = false;
	}
	/// <summary>
	/// Drag eases back from zero for two seconds through AirPhysics, then snaps to regDrag.
	/// </summary>
	public IEnumerator ActivateSmoother() {
		planeSmoother.ForceSet();
		planeSmoother.enabled = true;
		lerpToDrag = true;
		yield return new WaitForSeconds(2);
		drag = regDrag;
		lerpToDrag = false;
	}

	
	public void LandCheck() {
		Debug.Log("PlaneController    >>>> LandCheck() <<<<");
		// TakeOff pushes next_land_check one second ahead, so a landing cannot register within a
		// second of taking off.
		if (Time.time > next_land_check){
			landed = true;
			planeSmoother.LandedReload();
			airstrip.Landed();
		}
	}
	
	
	
	private float land_time_check = 1;
	private float next_land_check = 0;
	
	private bool land_lock = false;
	private float take_off_check = 1;
	private float next_take_off_check = 0;
	public void TakeOff() {
			take_off_n = 0;
			landed = false;
			airstrip.TakeOff();
		next_land_check = Time.time + land_time_check;
	}
	
	
	/// <summary>
	/// Starts the trail above either threshold, slows it when both speed and angular speed fall
	/// below their thresholds, and stops it below 2 m/s regardless.
	/// </summary>
	public void HandleTrail() {
		if (actual_speed > trail_MinSpeed && planeSmoother && !planeSmoother.trailOn){
			planeSmoother.StartTrail();
		}
		else if (planeSmoother && planeSmoother.trailOn && actual_speed < trail_MinSpeed && actual_speedAngular < trail_MinAngular){
			planeSmoother.SlowTrail();
		}
		
		if (actual_speedAngular > trail_MinAngular && planeSmoother && !planeSmoother.trailOn){
			planeSmoother.StartTrail();
		}
		
		if (actual_speed < 2){
			planeSmoother.StopTrail();
		}
	}
	
	
	public void OnCollisionEnter(Collision collision) {
		// Only the first contact point decides which part was hit.
		if (collision.contacts == null || collision.contacts.Length == 0) return;
		
		if (collision.gameObject.layer == weapon_layer){
			Debug.Log("PlaneController   OnCollisionEnter () ,   collided with weapon layer , will now RETURN");
			return;
		}
		
		// Part numbers follow the collider: left wing 1, right wing 2, tail 3, core 0, with the
		// relative speed as damage.
		if (wing_coll_left && collision.contacts[0].thisCollider == wing_coll_left){
			Hit(1, collision.relativeVelocity.magnitude);
		}
		else if (wing_coll_right && collision.contacts[0].thisCollider == wing_coll_right){
			Hit(2, collision.relativeVelocity.magnitude);
		}
		else if (tail_coll && collision.contacts[0].thisCollider == tail_coll){
			Hit(3, collision.relativeVelocity.magnitude);
		}
		else if (main_coll && collision.contacts[0].thisCollider == main_coll){
			Hit(0, collision.relativeVelocity.magnitude);
		}
		else if(isVtol){
			for (i = 0; i<vtol_colliders.Length; i++){
				if (collision.contacts[0].thisCollider == vtol_colliders[i]){
					// VTOL extra colliders map to part i + 1 with a fixed damage of 200.
					Hit(i+1, 200);
				}
			}
		}
		else {
			wheel_contact = false;
			for (i = 0; i<wheels.Length; i++) {
				if (collision.contacts[0].thisCollider == wheels[i]){ 
					wheel_contact = true;
				}
			}
		}
	}
	
	public void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.CompareTag("Water")){
			// Amphibious vehicles ignore water triggers unless a water crash has already happened.
			if (canLandOnWater && !water_crash){
				return;
			}

			
			WaterEnter(0);
		}
	}

	public void WaterEnter(int part) {
		water_crash = true;
		// Damage equals current speed, applied to the given part.
		Hit(part, GetComponent<Rigidbody>().velocity.magnitude);
	}


	private string tmp_msg;
	/// <summary>
	/// Reduces only the multiplayer pool; below half minus one, e.g. under 24 of 50, smoke and
	/// reduced thrust start, and reaching zero forces a core hit of 999 once.
	/// </summary>
	public void Hit(float dmg) {
		Debug.Log("PlaneController       simple Hit(dmg = "+dmg+")   ");
		if (multiplayer_dead) return;
		if (safe_area) return;
		
		multiplayerLife -= dmg;
		if (multiplayerLife>0 && multiplayerLife<starting_multiplayer_life/2-1){
			planeSmoother.HandleSmokeDamage();
			FlightDamage();
		}
		else if (multiplayerLife<=0){
			multiplayer_dead = true;
			Hit(0, 999);
		}
	}
	
	
	
	
	// missiles and guns hit with a Damage
	public void Hit(Damage dmg_info) {
		// Weapon damage goes to the multiplayer pool, not to per-part resistance.
		Hit(dmg_info.damage);
	}
	
	public void Hit(int part, float strength) {
		// Casting truncates: life 50 hit with 12.7 becomes 37.
		life = (int)(life - strength);
		
		parts_resistance[part] = (int)(parts_resistance[part] - strength);
		// Tail hits also wear down the core resistance.
		if (part == 3) parts_resistance[0] = (int)(parts_resistance[0] - strength);


		Debug.Log("Plane Hit  part : "+part+" strength : "+strength+" life : "+life);
		// A non-core part below 1 breaks only if its collider still exists; the core check is
		// skipped in that call.
		if (parts_resistance[part] < 1 && part != 0){
		
			if (colliders[part]){
				Destroy( colliders[part] );
				smoothedPlane.SendMessage("DestroyPart", part, SendMessageOptions.DontRequireReceiver);


				if (part == 1 || part == 2) {
					// Losing a wing cuts vertical drag to a tenth and side drag to a fifth, both
					// current and baseline, and adds a roll torque of 60.
					drag.y /= 10;
					regDrag.y /= 10;
					rigidbody.AddTorque(0, 0, 60);
					
					drag.x /= 5;
					regDrag.x /= 5;
				}
				if (part == 3){
					// Losing the tail kills the engine and rudder and adds a pitch torque.
					engine_on = false;
					engineForce = 0;
					drag.y /= 10;
					regDrag.y /= 10;
					rigidbody.AddTorque(-80, 0, 5);
					rudder = 0;
				}
				smoothedPlane.SendMessage("DestroyPlane", SendMessageOptions.DontRequireReceiver);
				Detonate();
			}
		}
		else if (parts_resistance[0] < 1){
		
			engine_on = false;
			engineForce = 0;
			
			smoothedPlane.SendMessage("DestroyPart", 3, SendMessageOptions.DontRequireReceiver);
			Detonate();
			smoothedPlane.SendMessage("DestroyPlane", SendMessageOptions.DontRequireReceiver);
		}
		
		
		// The GUI damage display is updated after every part hit, including ones that break
		// nothing.
		sceneController.main_gui.UpdateDamage(life, maxLife);
	}

	public void MultiplayerBulletHit(int s_id, int dmg, int pt) {
		if (multiplayer_dead) return;
		Debug.Log("PlaneController MultiplayerBulletHit()     safe_area = "+safe_area);
		if (safe_area) return;
		
		multiplayerLife -= dmg;
		// Threshold here is half of the starting pool; the kill report message is ReportKill, the
		// shooter id and this player's index, separated by #.
		if (multiplayerLife>0 && multiplayerLife<starting_multiplayer_life/2){
			planeSmoother.HandleSmokeDamage();
			FlightDamage();
		}
		else if (multiplayerLife<=0){
			multiplayer_dead = true;
			if (planeSmoother.isMultiplayerGame){
				tmp_msg = "ReportKill"+"#"+s_id+"#"+planeSmoother.player_index;
				planeSmoother.multiplayerController.SendReliableData(tmp_msg);
				if (planeSmoother.multiplayerController.gameController){
					planeSmoother.multiplayerController.gameController.SetKillCam(s_id);
					planeSmoother.multiplayerController.gameController.ReportKill(s_id, planeSmoother.player_index);
				}
			}
			Hit(0, 999);
		}
	}
	
	private bool flightDamage_on = false;
	/// <summary>
	/// Applies once until repaired: thrust and engine pitch drop to 70% of the Setup baselines.
	/// </summary>
	public void FlightDamage() {
		if (!flightDamage_on){
			flightDamage_on = true;
			engineForce = start_engineForce*0.7f;
			audio_max_pitch = start_audio_max_pitch*0.7f;
		}
	}
	public void RepairFlightDamage() {
		if (flightDamage_on){
			flightDamage_on = false;
			engineForce = start_engineForce;
			audio_max_pitch = start_audio_max_pitch;
		}
	}
	
	
	public bool turbolence = false;
	public float turbolence_intensity = 0;
	private float turb_val_change_timer = 0;
	private Vector3 turbolence_values;
	private float min_turb_speed = 0;
	
	/// <summary>
	/// Torque values are redrawn at most every 0.1 s and only applied at or above the minimum
	/// speed.
	/// </summary>
	public void Turbolence() {
		if (grounded) return;
		if (Time.time > turb_val_change_timer) TurbolenceValues();
		if (actual_speed >= min_turb_speed){
			rigidbody.AddTorque(turbolence_values);
		}
	}
	
	public void TurbolenceValues() {
		// Integer Random.Range excludes the maximum, so factors are −2..2, −4..4 and −2..2; at
		// speed 20 and intensity 0.1 the x torque is one of −4, −2, 0, 2, 4.
		turbolence_values = new Vector3(Random.Range(-2,3) * actual_speed * turbolence_intensity, Random.Range(-4,5) * actual_speed * turbolence_intensity, Random.Range(-2,3) * actual_speed * turbolence_intensity); 
		turb_val_change_timer = Time.time + 0.1f;
	}
	
	/// <summary>
	/// Values are drawn before intensity is set, so the first set uses the previous intensity.
	/// </summary>
	public void ActivateTurbolence(float val, float ms) {
		TurbolenceValues();
		turbolence = true;
		min_turb_speed = ms;
		turbolence_intensity = val;
	}
	
	public void DeactivateTurbolence() {
		turbolence = false;
	}
	
	
	
	
	private bool deton_check = false;
	/// <summary>
	/// Runs once: disables wheels, mutes audio and notifies the scene, GUI and game mode root of
	/// the crash.
	/// </summary>
	public void Detonate() {
		if (!deton_check){
			deton_check = true;
			foreach (WheelCollider whe in wheels) whe.gameObject.active = false;
			audio.volume = 0;
			sceneController.Crash();
			sceneController.main_gui.OnScreenMessageDisplay("CRASH !!!", 0, true);
			sceneController.actual_gameMode_root.SendMessage("Crash", SendMessageOptions.DontRequireReceiver);
		}
	}

	public SettingsVehicleController vehicle_setup_controller;
	public bool v_setup_ready = false;
	/// <summary>
	/// Reports auto elevator (field 0) and easy rudder (field 1, the inverse of advRudder) to the
	/// settings controller, then marks setup ready after 30 frames.
	/// </summary>
	public IEnumerator AutoStuffSetup() {
		vehicle_setup_controller = (SettingsVehicleController)FindObjectOfType(typeof(SettingsVehicleController));
		
		AutoElevatorStartSetup();
		AutoRudderStartSetup();
		

		for (int cc=0; cc<30; cc++) yield return null;
		v_setup_ready = true;

		
	}
	
	public void AutoElevatorStartSetup() {
		if (vehicle_setup_controller) vehicle_setup_controller.SetupField(0, autoElevatorSystem);
	}
	public void AutoRudderStartSetup() {
		if (vehicle_setup_controller){
			if (advRudder) easy_rudder_on = false;
			else easy_rudder_on = true;
			vehicle_setup_controller.SetupField(1, easy_rudder_on);
		}
	}
	private bool easy_rudder_on = false;
	public void SetupAutoElevator(bool stat) {
		autoElevatorSystem = stat;
	}
	/// <summary>
	/// Easy rudder on means advRudder off, and the reverse.
	/// </summary>
	public void SetupEasyRudder(bool stat) {
		if (stat) advRudder = false;
		else advRudder = true;
	}


	public void EasyRudderOff () {
		advRudder = true;
	}
	public void EasyRudderOn () {
		advRudder = false;
	}
	
	
	
	public void PauseGame() {
		audio.Stop();
	}
	public void UnPauseGame() {
		audio.Play();
	}
	
	
	public bool safe_area = false;
	/// <summary>
	/// Entering a safe area blocks multiplayer damage and moves this object, its colliders and
	/// wheels to the given layer; the transform needs a parent for the log.
	/// </summary>
	public void SetCollisionLayer(int ly) {
		Debug.Log("PlaneController   SetCollisionLayer ly = "+ly+"       Player Entered a safe area ! "+transform.parent.gameObject.name);
		safe_area = true;
		gameObject.layer = ly;
		for (int i = 0; i<colliders.Length; i++) {
			if (colliders[i]) colliders[i].gameObject.layer = ly;
		}
		for (int lw = 0; lw<wheels.Length; lw++) {
			if (wheels[lw]) wheels[lw].gameObject.layer = ly;
		}
	}
	
	/// <summary>
	/// Leaving restores the Player layer on the same objects and re-enables multiplayer damage.
	/// </summary>
	public void SetRegularLayer() {
		reg_layer = LayerMask.NameToLayer("Player");
		Debug.Log("PlaneController          Player EXITED a safe area ! "+transform.parent.gameObject.name);
		safe_area = false;
		gameObject.layer = reg_layer;
		for (int i = 0; i<colliders.Length; i++) {
			if (colliders[i]) colliders[i].gameObject.layer = reg_layer;
		}
		for (int lw = 0; lw<wheels.Length; lw++) {
			if (wheels[lw]) wheels[lw].gameObject.layer = reg_layer;
		}
	}
	
	/// <summary>
	/// Restores the multiplayer pool to its Setup value, clears smoke and undoes flight damage.
	/// </summary>
	public void ResetMultiplayerLife() {
		multiplayerLife = starting_multiplayer_life;
		
		planeSmoother.TurnSmokeDamage();
		RepairFlightDamage();
	}
	
}
