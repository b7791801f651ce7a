/*
 * Drives a player-controlled rotorcraft on a Rigidbody. Update reads stick inputs from the scene's
 * InputController, animates the rotors and blur materials, sets rotor_Velocity, drains or
 * recharges battery and life, and sets the engine sound. FixedUpdate then applies forces through
 * one of three physics routines, picked by v_physics. Setup runs as a coroutine from Start and
 * registers the vehicle with SceneController_game; it starts the audio and sets started, which
 * collision damage waits for, only once the scene's start1 flag is set. Gear contacts land the
 * craft, lifting off or raising thrust calls TakeOff, and impacts or Hit lower life until
 * DestroyHeli sets destroyed, which halts both per-frame routines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HeliController2 : MonoBehaviour
{
    /// <summary>
    /// Copied into sceneController.v_type during Setup.
    /// </summary>
    public int this_vehicle_type = 1;
    public string heliName;
    /// <summary>
    /// Chooses the control layout: in pro mode the rotor head tilts with pitch and roll,
    /// HeliPhysics1 adds roll torque and HeliPhysics2 rolls from rollInput; without it Setup calls
    /// SetupLocks(true, false) on the input controller.
    /// </summary>
    public bool proMode;
    public Pro3Ch pro3Ch;
    /// <summary>
    /// When set, rotor_Velocity may stay below zero, the main blur is not cleared at low thrust,
    /// and Setup shows the inverted buttons.
    /// </summary>
    public bool proInverted;
    public bool ufo_physics;
    public bool hasHorizonthalTail;
    public bool easy_lock_rot;
    public float easy_lock_rot_val;
    public bool canSetup;
    public bool HCS;
    public bool isQuadrocopter;
    /// <summary>
    /// Only when set does Update drain the battery from thrust and pitch input and recompute
    /// batteryEffector.
    /// </summary>
    public bool battery_cons;
    public Transform hook_holder;

    public string crash_message;

    public Transform smoothedHeli;
    public GameObject main_Rotor_GameObject;
    public GameObject tail_Rotor_GameObject;
    public minMax max_tail_Rotor_Force_settings;
    public minMax forward_Rotor_Torque_Multiplier_settings;
    public minMax sideways_Rotor_Torque_Multiplier_settings;
    public minMax pitchTurnStabylizer_settings;
    public bool myRegDrag;
    public bool myDragAng;
    public bool myStabForce;
    public Vector3 angDrag;
    public Vector3 regDrag;
    /// <summary>
    /// Scaled by local velocity and speed in HeliPhysics1, then applied as an equal and opposite
    /// pair one unit behind and one unit ahead of the body.
    /// </summary>
    public Vector3 stabilizingDrag = new Vector3(2f, 1f, 0f);
    /// <summary>
    /// Written to rigidbody.mass in Setup, so it also sets the hover value used when HCS is on.
    /// </summary>
    public int mass = 1500;
    public Vector3 inertiaTensor_vector;
    public Vector3 centre;

    /// <summary>
    /// Selects the FixedUpdate routine: 0 is HeliPhysics1, 1 is HeliPhysics2 and 2 is UfoPhysics;
    /// Update only drives rotor_Velocity for 0 and 2.
    /// </summary>
    public int v_physics;
    public HeliPhysicsModel1 v_physics_m_1;
    public HeliPhysicsModel2 v_physics_m_2;
    public HeliPhysicsModel1 v_physics_m_3;
    public float blade_brake;
    public float reCenter_str = 2;
    /// <summary>
    /// Static, so this value is shared by every instance of the class.
    /// </summary>
    [System.NonSerialized]
    public static float max_Rotor_Velocity = 7200;
    public float max_Rotor_Force = 22241.107f;
    /// <summary>
    /// Normalized rotor speed, held at or below 1 and at or above 0 unless proInverted; it scales
    /// lift, yaw balance, tilt torques, leveling rate and engine sound.
    /// </summary>
    public float rotor_Velocity;
    float rotor_Rotation;

    public float max_tail_Rotor_Force = 15000.0f;
    public float max_Tail_Rotor_Velocity = 2200;
    float tail_Rotor_Velocity;
    float tail_Rotor_Rotation;
    public float forward_Rotor_Torque_Multiplier = 0.5f;
    public float sideways_Rotor_Torque_Multiplier = 0.5f;

    public float pitchTurnStabylizer = 3;
    float pitchTurnStabylizer_v;
    /// <summary>
    /// Tilt limit in degrees from world up; HeliPhysics1 eases the craft level only while inside
    /// it.
    /// </summary>
    public float max_rot_angle;

    /// <summary>
    /// The inspector value doubles as capacity, because Setup copies it into batteryFull before any
    /// drain.
    /// </summary>
    public float battery;
    public float batteryFull;
    public float life;
    public float maxLife;
    /// <summary>
    /// Multiplier on lift and turning forces: 1 normally, 0.85 or 0.7 at low charge, and 0 when
    /// empty or destroyed.
    /// </summary>
    public float batteryEffector;
    public int batteryCharge;
    int frenoPale;
    /// <summary>
    /// Dead zone on thrustInput: inside it the blades stop visually and the blur clears, and below
    /// it gear contacts can land the craft.
    /// </summary>
    public float minThrust_val = 0.15f;

    /// <summary>
    /// Static, so these flags switch rotor forces for all instances at once; HeliPhysics1 checks
    /// them.
    /// </summary>
    [System.NonSerialized]
    public static bool main_Rotor_Active = true;
    [System.NonSerialized]
    public static bool tail_Rotor_Active = true;

    float danni;
    float danniFix;
    Vector3 hit2;
    Vector3 respawnPosition;
    Quaternion respawnRotation = Quaternion.identity;
    int AreWePaused;
    float targetHeight;
    float groundHeight;

    float rotorPower;
    float rotorPitch;
    float rotorVolume;

    object mainRotorOriginalRotation;
    float mainRotorSpin;

    public Material main_blades_blur;
    public Material rear_blades_blur;

    public float turnInput;
    public float thrustInput;
    public float pitchInput;
    public float rollInput;

    public float min_audio_pitch = 0.8f;
    public float base_audio_pitch = 1.5f;
    public float base_audio_volume = 1.5f;
    
    public AudioSource audioSource2;

    public GameObject[] landingGear_obj;

    public Material main_rotors_mat;
    public Material back_rotor_mat;

    Color main_rotors_color;
    public Transform[] main_rotors;
    public Transform[] main_rotors_axis;
    public Transform back_rotor;
    Color back_rotor_color;
    public Transform heightSensor;

    public float signal;

    public InputController inputController;
    public SceneController_game sceneController;
    public HeliSmoother mainHeliSmoother;
    public WeaponController weaponController;
    public GameObject mainRotorMesh;
    public GameObject secRotorMesh;

    bool smoothCheck;
    bool started;

    Vector3 angDragDirection;
    Vector3 angDragForces;

    public Transform cameraMain;

    int batteryDisplayCheck;

    public float relativeRotation;

    public int rotMod = 1;
    Color color;

    RaycastHit hit;

    /// <summary>
    /// Set by gear contacts in OnCollisionStay and cleared by TakeOff; while set, Update recharges
    /// battery and life and HeliPhysics2 skips drag and torques.
    /// </summary>
    public bool landed;
    float t;

    public Collider heliTopCollider;
    Color main_blur_color;
    Color rear_blur_color;
    float rear_val;

    public float potenzaRotore;
    int i;
    float hover_Rotor_Velocity;
    float hover_Tail_Rotor_Velocity;
    Vector3 torqueValue;
    Vector3 controlTorque;
    Vector3 dragDirection;
    Vector3 dragForces;
    Vector3 stabilizationForces;

    /// <summary>
    /// destroyCheck lets DestroyHeli run once; destroyed halts the body of Update and FixedUpdate.
    /// </summary>
    bool destroyCheck;
    bool destroyed;
    bool lowBattery;
    int j;

    int landCheck;
    int landing_check;

    /// <summary>
    /// Restores the pose saved by RespawnRecord; before any record it moves to the world origin
    /// with identity rotation, and velocity is left unchanged.
    /// </summary>
    public virtual void  Respawn (){
        transform.position = respawnPosition;
        transform.rotation = respawnRotation;
    }
    
    public virtual void  RespawnRecord (){
        respawnPosition = transform.position;
        respawnRotation = transform.rotation;
    }
    
    /// <summary>
    /// Finds the object named "SceneController" and registers this craft as player trigger,
    /// smoothed camera target and heliScript2, then seeds playerInfo with battery and life. The
    /// camera's collider is set to ignore this collider. After marking vehicle_ready it yields each
    /// frame until start1 is set, so the audio and the started flag wait for the scene.
    /// </summary>
    public virtual IEnumerator  Setup (){
        sceneController = (SceneController_game) GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
        inputController = sceneController.inputController;
        sceneController.playerTrigger = collider;

        cameraMain = sceneController.main_camera.transform;
        sceneController.smoothedTarget = smoothedHeli;
        sceneController.inputController.proMode = proMode;

        if(!proMode) inputController.SetupLocks(true, false);

        sceneController.heliScript2 = (HeliController2) gameObject.GetComponent(typeof(HeliController2));
        sceneController.v_type = this_vehicle_type;
        batteryDisplayCheck = 0;

        Physics.IgnoreCollision(sceneController.mainCamera_coll.collider, collider);
        signal = 1;
        life = maxLife;
        batteryEffector = 1;
        if (sceneController.overrideEngineVol)
            audio.volume = sceneController.engineVol;
        // Snapshots the starting battery as full capacity, which Restart and the clamps in Update
        // rely on.
        batteryFull = battery;
        sceneController.playerInfo.battery = battery;
        sceneController.playerInfo.life = life;
        
        sceneController.playerInfo.max_batt = batteryFull;
        sceneController.playerInfo.maxLife = maxLife;
        
        sceneController.playerInfo.MyNormalize();
        
        rigidbody.mass = mass;
        rigidbody.centerOfMass = centre;

        SetupDefaults();
        // A cargo hook anywhere under the root gets its GUI buttons and a reference back to this
        // controller.
        CargoHookController hookController = (CargoHookController) transform.root.GetComponentInChildren(typeof(CargoHookController));
        if (hookController) { sceneController.main_gui.SetupMagnetButtons(hookController); hookController.Setup(this); }
        sceneController.vehicle_ready = true;

        while(!sceneController.start1) {
            yield return null;
        }
    
        audio.Play();
        
        
        if(proInverted)sceneController.main_gui.ActivateProInvertedButtons();

        started = true;
    }
    
    
    /// <summary>
    /// Records each tunable's starting value and its place in the settings range as (value - min) /
    /// maxVar; for example, a tail force of 15000 with min 5000 and maxVar 20000 gives 0.5.
    /// </summary>
    public virtual void  SetupDefaults (){
        max_tail_Rotor_Force_settings.default_m = max_tail_Rotor_Force;
        max_tail_Rotor_Force_settings.default_norm = (max_tail_Rotor_Force_settings.default_m - max_tail_Rotor_Force_settings.min) / max_tail_Rotor_Force_settings.maxVar;
        
        forward_Rotor_Torque_Multiplier_settings.default_m = forward_Rotor_Torque_Multiplier;
        forward_Rotor_Torque_Multiplier_settings.default_norm = (forward_Rotor_Torque_Multiplier_settings.default_m - forward_Rotor_Torque_Multiplier_settings.min) / forward_Rotor_Torque_Multiplier_settings.maxVar;
        
        sideways_Rotor_Torque_Multiplier_settings.default_m = sideways_Rotor_Torque_Multiplier;
        sideways_Rotor_Torque_Multiplier_settings.default_norm = (sideways_Rotor_Torque_Multiplier_settings.default_m - sideways_Rotor_Torque_Multiplier_settings.min) / sideways_Rotor_Torque_Multiplier_settings.maxVar;
        
        pitchTurnStabylizer_settings.default_m = pitchTurnStabylizer;
        pitchTurnStabylizer_settings.default_norm = (pitchTurnStabylizer_settings.default_m - pitchTurnStabylizer_settings.min) / pitchTurnStabylizer_settings.maxVar;
    }
    
    
    /// <summary>
    /// Refills the battery to the capacity recorded in Setup; life is not touched here.
    /// </summary>
    public virtual void  Restart (){
        danni = 0;
        battery = batteryFull;
    }


    public virtual void  Start (){
        StartCoroutine(Setup());
    }

    /// <summary>
    /// Sets fixed low volumes on both sources; UnPauseGame sets fixed levels rather than restoring
    /// the earlier ones.
    /// </summary>
    public virtual void PauseGame()
    {
        audio.volume = 0.1f;
        audioSource2.volume = 0.1f;
    }

    public virtual void UnPauseGame (){
        audio.volume = 0.50f;
        audioSource2.volume = 0.75f;
    }
    
    

    public virtual void  Update (){

        // Inputs are copied every frame, so FixedUpdate reads the latest values.
        turnInput = inputController.turn_input;
        thrustInput = inputController.thrust_input;
        pitchInput = inputController.elevator_input;
        // In three-channel mode roll is taken from yaw: past turn_roll_start the input becomes
        // roll, offset by a third of the start. With a start of 0.6, a turn of 0.9 gives roll 0.9
        // - 0.2 = 0.7, while a turn of 0.5 gives 0.
        if (!pro3Ch.on)rollInput = inputController.roll_input;
        else
        {
            if (turnInput > pro3Ch.turn_roll_start || turnInput < -pro3Ch.turn_roll_start){
                rollInput = turnInput - Mathf.Sign(turnInput) * (pro3Ch.turn_roll_start/3);
            }
            else rollInput = 0;
        }



        if(!destroyed){
            // Tail blur alpha follows turn plus thrust, capped at 1 and made positive; a sum of
            // -0.3 becomes 0.3.
            if(turnInput + thrustInput>1) rear_val = 1;
            else rear_val = turnInput + thrustInput;
            if(rear_val<=0) rear_val*=-1;
            rear_blur_color = new Color(255,255,255,rear_val);
            rear_blades_blur.color = rear_blur_color;



            if (proMode)
            {
                if (back_rotor)
                {
                    // The tail turns 3600 degrees per second per unit of turn plus thrust, made
                    // frame-rate independent by deltaTime.
                    float muoviBack = back_rotor.localEulerAngles.z + 3600 * (turnInput + thrustInput) * Time.deltaTime;
                    Vector3 backRotL = back_rotor.localEulerAngles;
                    backRotL.z = muoviBack;
                    back_rotor.localEulerAngles = backRotL;
                }

                // Tilts the rotor head 13 degrees per unit of pitch and roll, with roll mirrored.
                if(!isQuadrocopter)main_rotors_axis[0].localEulerAngles = new Vector3(13 * pitchInput, 0, 13 * (rollInput * -1));
            }
            else
            {
                if (pro3Ch.on)
                    main_rotors_axis[0].localEulerAngles = new Vector3(10 * -pitchInput, 0, 10 * -rollInput);

                if (hasHorizonthalTail)
                {

                    // With a horizontal tail, the rear rotor follows pitch instead of yaw.
                    float muoviBack = back_rotor.localEulerAngles.z + 1800 * (pitchInput * 2) * Time.deltaTime;
                    Vector3 backRotL = back_rotor.localEulerAngles;
                    backRotL.z = muoviBack;
                    back_rotor.localEulerAngles = backRotL;
                }
                else if (back_rotor)
                {
                    float muoviBack = back_rotor.localEulerAngles.z + 3600 * (turnInput + thrustInput) * Time.deltaTime;
                    Vector3 backRotL = back_rotor.localEulerAngles;
                    backRotL.z = muoviBack;
                    back_rotor.localEulerAngles = backRotL;
                }
            }


            // Coaxial case: the signs make the lower rotor turn opposite to the upper one, at
            // 237600 degrees per second per unit of thrust scaled by blade_brake.
            if(main_rotors.Length>1 && !isQuadrocopter){
                if(thrustInput > minThrust_val || thrustInput < -minThrust_val){

                    float muoviSopra = main_rotors[0].localEulerAngles.y - 720 * thrustInput*55*6 * blade_brake * Time.deltaTime;
                    Vector3 sopraRotL = main_rotors[0].localEulerAngles;
                    sopraRotL.y = muoviSopra;
                    main_rotors[0].localEulerAngles = sopraRotL;

                    float muoviSotto = main_rotors[1].localEulerAngles.y + -720 * thrustInput*55*-6 * blade_brake * Time.deltaTime;
                    Vector3 sottoRotL = main_rotors[1].localEulerAngles;
                    sottoRotL.y = muoviSotto;
                    main_rotors[1].localEulerAngles = sottoRotL;
                }
            }

            else if(isQuadrocopter){
                // UFO quadcopters leave their rotors still; other quadcopters spin every rotor in
                // the same direction.
                if(ufo_physics){
                }else if(thrustInput > minThrust_val || thrustInput < -minThrust_val){
                    
                    for(i=0;i<main_rotors.Length;i++){
                        
                        float muoviSotto = main_rotors[i].localEulerAngles.y + 720 * thrustInput * 55 * 6 * blade_brake * Time.deltaTime;
                        Vector3 sottoRotL = main_rotors[i].localEulerAngles;
                        sottoRotL.y = muoviSotto;
                        main_rotors[i].localEulerAngles = sottoRotL;
                        
                    }
                }
            
            }else if(thrustInput > minThrust_val || thrustInput < -minThrust_val){

                
                float muoviSotto = main_rotors[0].localEulerAngles.y + 720 * thrustInput*55*6 * blade_brake * Time.deltaTime;
                Vector3 sottoRotL = main_rotors[0].localEulerAngles;
                sottoRotL.y = muoviSotto;
                main_rotors[0].localEulerAngles = sottoRotL;
            }




            rotor_Rotation += max_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
            tail_Rotor_Rotation += max_Tail_Rotor_Velocity * rotor_Velocity * Time.deltaTime;


            // Without HCS, rotor speed equals thrust input directly. With HCS it eases toward
            // mass*|g|/max_Rotor_Force (1500*9.81/22241.107 ≈ 0.66) at deltaTime squared times 5,
            // about 0.002 per frame at 0.02 s, so thrust input does not set it. The tail hover
            // value uses rotor_Velocity from before this update.
            if(v_physics == 0 || v_physics == 2){
                if(HCS)hover_Rotor_Velocity = rigidbody.mass * Mathf.Abs(Physics.gravity.y) / max_Rotor_Force;
                hover_Tail_Rotor_Velocity = max_Rotor_Force * rotor_Velocity / max_tail_Rotor_Force;
                if(!HCS)rotor_Velocity = thrustInput;
                else rotor_Velocity = Mathf.Lerp(rotor_Velocity, hover_Rotor_Velocity, Time.deltaTime*Time.deltaTime*5);
                
            }
            
            

            
            
            
            // The upper clamp always applies; the lower clamp applies only without proInverted.
            if(rotor_Velocity > 1)rotor_Velocity = 1;
            else if(rotor_Velocity < 0){
                if(!proInverted)rotor_Velocity = 0;
            }
            
            
            
            // Below the dead zone the blur clears and both counters reset; above it, blur alpha is
            // thrust minus the threshold, e.g. 0.65 - 0.15 = 0.5.
            if(thrustInput < minThrust_val && !proInverted && thrustInput > -minThrust_val){
                color =  new Color(255,255,255,0);
                potenzaRotore = 0;
                frenoPale = 0;
            }else color = new Color(255,255,255,thrustInput - minThrust_val);
            main_blades_blur.color = color;
            
            
            // PadLanding sets both rates to 6, giving 24 units per second; after a TakeOff they
            // are 0.
            if (landed){
                battery += batteryCharge * 4 * Time.deltaTime;
                life += danniFix * 4 * Time.deltaTime;
                if (weaponController)
                    weaponController.Landed();
            }

            // Pushed before the drain below, so the GUI trails the drain by one frame.
            sceneController.playerInfo.battery = battery;
            sceneController.playerInfo.life = life;
            sceneController.playerInfo.MyNormalize();
            

            


            if (battery_cons){

                // Thrust drains only when positive, while pitch drains in either direction; full
                // thrust with pitch 0.5 held for one second costs 1.5 units.
                if (thrustInput > 0)
                    battery -= thrustInput * Time.deltaTime; 

                if (pitchInput > 0)
                    if (battery > 0)battery -= pitchInput * Time.deltaTime; 


                if (pitchInput < 0)
                    if (battery > 0)battery -= (pitchInput * -1) * Time.deltaTime; 



                // Thresholds are relative to capacity. With batteryFull 90, charge under 10 but
                // above 2 gives 0.7, charge between 15 and 22.5 gives 0.85, and charge over 22.5
                // gives 1. Charge between 10 and 15, or between 0 and 2, keeps the previous
                // effector.
                if (battery < 0){
                    battery = 0;
                    batteryEffector = 0;
                    frenoPale = 0;
                }
                if (battery > batteryFull)battery = batteryFull;
                else if (battery < (batteryFull / 9) && battery > 2)batteryEffector = 0.7f;
                else if (battery < batteryFull / 4 && battery > batteryFull / 6){
                    batteryEffector = 0.85f;
                }
                else if (battery > batteryFull / 4){
                    batteryEffector = 1;
                }

                
            }


            // Keeps life within 0..maxLife after recharge and damage.
            if (life > maxLife)life = maxLife;
            else if (life < 0)life = 0;

            // Reaching the threshold while landed triggers TakeOff, which stops charging.
            if(thrustInput >= minThrust_val){

                if(landed){
                        TakeOff();
                        landed = false;
                    }
                frenoPale= 1;
                // Above 10 battery the pitch scales with rotor speed; at 10 or less the full base
                // pitch is added, e.g. min 0.8, base 1.5 and rotor 0.6 give 1.7 normally and 2.4
                // on low battery.
                if (battery > 10){
                        audio.volume = base_audio_volume * rotor_Velocity;
                        audio.pitch = min_audio_pitch + base_audio_pitch * rotor_Velocity;
                }
                else{
                        audio.volume = base_audio_volume * rotor_Velocity;
                        audio.pitch = min_audio_pitch + base_audio_pitch + (rotor_Velocity / 6);
                }



            }else{
                // Idle sound plays at low volume while the pitch still follows rotor speed.
                audio.volume = 0.1f;
                audio.pitch = min_audio_pitch + base_audio_pitch * rotor_Velocity;
            }
            
            
        }
        
    }
    
    /// <summary>
    /// Any other v_physics value applies no forces.
    /// </summary>
    public virtual void  FixedUpdate (){
        if(!destroyed){
            if(v_physics == 0){
                HeliPhysics1();
            }else if(v_physics == 1){
                HeliPhysics2();
            }else if(v_physics == 2){
                UfoPhysics();
            }
        }
    }
    
    /// <summary>
    /// Rotor model: lift along the craft's up axis scaled by rotor speed and battery, pitch and
    /// roll torques, a yaw balance between main and tail rotor, optional quadratic drag, and easing
    /// toward level.
    /// </summary>
    public virtual void  HeliPhysics1 (){
        dragDirection = transform.InverseTransformDirection(rigidbody.velocity);

        // Drag grows with the square of speed: local velocity (0,0,10) with regDrag.z 0.5 gives
        // -50 along local z.
        if(myRegDrag){
            dragForces = -Vector3.Scale(dragDirection, regDrag) * rigidbody.velocity.magnitude;
            rigidbody.AddForce(transform.TransformDirection(dragForces));
        }

        // Pitch torque is applied whether or not main_Rotor_Active is set.
        rigidbody.AddRelativeTorque(pitchInput * forward_Rotor_Torque_Multiplier * max_Rotor_Force * rotor_Velocity, 0, 0);

        if(main_Rotor_Active){
            torqueValue += controlTorque * max_Rotor_Force * rotor_Velocity;
            // At the hover speed of 0.66 the lift is about 14715 N, matching 1500 kg under
            // gravity.
            rigidbody.AddForce(transform.up * max_Rotor_Force * rotor_Velocity * batteryEffector);
        }

        // Since hover_Tail_Rotor_Velocity is max_Rotor_Force*rotor_Velocity/max_tail_Rotor_Force,
        // the yaw torque below reduces to max_tail_Rotor_Force*turnInput, plus a term for any
        // change in rotor_Velocity since Update; 15000 with a turn of 0.2 gives 3000.
        tail_Rotor_Velocity = hover_Tail_Rotor_Velocity - turnInput;

        if(proMode || pro3Ch.on){

            // Roll torque exists only in pro or three-channel mode; otherwise roll input has no
            // effect here.
            controlTorque = new Vector3(pitchInput * forward_Rotor_Torque_Multiplier, 1, -rollInput * sideways_Rotor_Torque_Multiplier);
            rigidbody.AddRelativeTorque(0, 0, -rollInput * sideways_Rotor_Torque_Multiplier * max_Rotor_Force * rotor_Velocity);

        }else{

            controlTorque = new Vector3(pitchInput * forward_Rotor_Torque_Multiplier, 1f, 0);
        }

        tail_Rotor_Rotation += max_Tail_Rotor_Velocity * rotor_Velocity * Time.deltaTime;

        
        if(tail_Rotor_Active){
            rigidbody.AddRelativeTorque(0, 1 * (max_Rotor_Force * rotor_Velocity) - max_tail_Rotor_Force * tail_Rotor_Velocity, 0);
        }

        //local angular velocity vector
        if(myDragAng){
            angDragDirection = transform.InverseTransformDirection(rigidbody.angularVelocity);
            angDragForces = -Vector3.Scale(angDragDirection, angDrag) * rigidbody.angularVelocity.magnitude;
            rigidbody.AddTorque(transform.TransformDirection(angDragForces));
        }
        //Turn Heli Back to 0 to stabilize her

        if(Vector3.Angle(Vector3.up, transform.up) < max_rot_angle){

            float muoviQua = Mathf.LerpAngle(transform.localEulerAngles.x, 0, Time.deltaTime*(rotor_Velocity+0.05f)* (pitchTurnStabylizer/2));
            Vector3 quaRotL = transform.localEulerAngles;
            quaRotL.x = muoviQua;
            transform.localEulerAngles = quaRotL;

            float muoviQuaz = Mathf.LerpAngle(transform.localEulerAngles.z, 0, Time.deltaTime*(rotor_Velocity+0.05f)*pitchTurnStabylizer);
            Vector3 quaRotLz = transform.localEulerAngles;
            quaRotLz.z = muoviQuaz;
            transform.localEulerAngles = quaRotLz;

            transform.localEulerAngles = new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x, 0, Time.deltaTime *(rotor_Velocity+0.05f)* (pitchTurnStabylizer/2)), transform.localEulerAngles.y, Mathf.LerpAngle(transform.localEulerAngles.z, 0, Time.deltaTime*(rotor_Velocity+0.05f) * pitchTurnStabylizer));




        }



        // Opposite forces one unit behind and one unit ahead form a turning pair that opposes
        // sideslip with no net push.
        if(myStabForce){
            stabilizationForces = -Vector3.Scale(dragDirection, stabilizingDrag) * rigidbody.velocity.magnitude;
            rigidbody.AddForceAtPosition(transform.TransformDirection(stabilizationForces), (transform.position - transform.forward * 1));
            rigidbody.AddForceAtPosition(-transform.TransformDirection(stabilizationForces), (transform.position + transform.forward * 1));
        }
    }
    
    /// <summary>
    /// Model driven by the v_physics_m_2 settings: thrust along local up, plus drag and torques
    /// from the measured pitch and roll; everything except thrust is skipped while landed.
    /// </summary>
    public virtual void  HeliPhysics2 (){
        if(!landed){dragDirection = transform.InverseTransformDirection(rigidbody.velocity);
        dragForces = -Vector3.Scale(dragDirection, v_physics_m_2.drag) * rigidbody.velocity.magnitude;
        rigidbody.AddForce(transform.TransformDirection(dragForces));}
        if (thrustInput > 0)
        rigidbody.AddRelativeForce(0, thrustInput * v_physics_m_2.enginePower * batteryEffector * signal, 0);
        if(!landed){
            //pitch lock
            v_physics_m_2.pitch = Mathf.Asin(transform.forward.y);
            v_physics_m_2.pitchDampingFactor = 1-Mathf.Clamp01(-v_physics_m_2.pitch*Mathf.Sign(pitchInput)/(Mathf.PI*0.5f));
            rigidbody.AddTorque(transform.right * v_physics_m_2.turningTorques.x * pitchInput * v_physics_m_2.pitchDampingFactor);
            //Recentering
            if(!landed){
                if(!proMode){
                    // Without pro mode, banking comes from turn input divided by 20 and scaled by
                    // the absolute pitch, so it acts only with the nose tilted; pitch 0.3 with
                    // full turn gives 0.015 of turningTorques.z.
                    rigidbody.AddTorque(-transform.forward * v_physics_m_2.turningTorques.z * turnInput/20 * Mathf.Abs(v_physics_m_2.pitch) * batteryEffector);
                }else{
                    rigidbody.AddTorque(-transform.forward * v_physics_m_2.turningTorques.z * rollInput * batteryEffector);
                }
                //pitch recentering
                v_physics_m_2.pitch = Mathf.Asin(transform.forward.y);
                rigidbody.AddTorque(transform.right * v_physics_m_2.pitchRecenterTorque * v_physics_m_2.turningTorques.x * v_physics_m_2.pitch);
                //roll recentering
                v_physics_m_2.roll = Mathf.Asin(transform.right.y);
                rigidbody.AddTorque(-transform.forward * v_physics_m_2.rollRecenterTorque * v_physics_m_2.turningTorques.z *v_physics_m_2.roll);}
            rigidbody.AddTorque(transform.up * v_physics_m_2.turningTorques.y * turnInput* batteryEffector);}
        
    }

    /// <summary>
    /// Hover model: lift from rotor speed, direct sideways and forward pushes of twice
    /// max_Rotor_Force per unit input, the same yaw balance as HeliPhysics1, and easing of x and z
    /// at the full stabilizer rate at any tilt.
    /// </summary>
    public virtual void UfoPhysics(){

        
        torqueValue += controlTorque * max_Rotor_Force * rotor_Velocity;
        

        tail_Rotor_Velocity = hover_Tail_Rotor_Velocity - turnInput;


        rigidbody.AddForce(transform.up * max_Rotor_Force * rotor_Velocity * batteryEffector);

        rigidbody.AddForce(transform.right * rollInput * (max_Rotor_Force * 2));
        rigidbody.AddForce(transform.forward * pitchInput * (max_Rotor_Force * 2));




        rigidbody.AddRelativeTorque(0, 1 * (max_Rotor_Force * rotor_Velocity) - max_tail_Rotor_Force * tail_Rotor_Velocity, 0);

        float muoviQua = Mathf.LerpAngle(transform.localEulerAngles.x, 0, Time.deltaTime*(rotor_Velocity+0.05f)* pitchTurnStabylizer);
        Vector3 quaRotL = transform.localEulerAngles;
        quaRotL.x = muoviQua;
        transform.localEulerAngles = quaRotL;

        float muoviQuaz = Mathf.LerpAngle(transform.localEulerAngles.z, 0, Time.deltaTime*(rotor_Velocity+0.05f)*pitchTurnStabylizer);
        Vector3 quaRotLz = transform.localEulerAngles;
        quaRotLz.z = muoviQuaz;
        transform.localEulerAngles = quaRotLz;
    }
    
    /// <summary>
    /// Runs once, guarded by destroyCheck and lowBattery. It stops the engine sound, sets
    /// destroyed, detaches the rotor meshes, and notifies the GUI and game mode. After 2 seconds it
    /// fills the end window, and 0.1 seconds later it pauses the game.
    /// </summary>
    public virtual IEnumerator DestroyHeli(){
        
        if(!destroyCheck && !lowBattery){

            destroyCheck = true;
            
            batteryEffector = 0;
            
            rigidbody.AddForce(0, -5, 0);
            rigidbody.AddTorque(10, -5, 5);
            audio.Stop();
            destroyed = true;

            // Each detached mesh gets its own collider and rigidbody before leaving its parent, so
            // it falls on its own with a small push.
            if (mainRotorMesh){
                mainRotorMesh.AddComponent(typeof(BoxCollider));
                mainRotorMesh.AddComponent(typeof(Rigidbody));
                mainRotorMesh.transform.parent = null;
                mainRotorMesh.rigidbody.AddForce(8, -15, 1);
            }
            
            if(secRotorMesh){
                secRotorMesh.AddComponent(typeof(BoxCollider));
                secRotorMesh.AddComponent(typeof(Rigidbody));
                secRotorMesh.transform.parent = null;
                secRotorMesh.rigidbody.AddForce(1, -3, 3);
            }
            
            sceneController.main_gui.OnScreenMessageDisplay("CRASH !!!", 0,true);
            
            // DontRequireReceiver means a game mode without a Crash handler raises no error.
            sceneController.actual_gameMode_root.SendMessage("Crash", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(2);
            
            sceneController.main_gui.gameEnd_window.UpdatePanel(crash_message, string.Empty);
            sceneController.main_gui.gameEnd_window.SetupButtons(0);
            
            yield return new WaitForSeconds(0.1f);
            
            sceneController.guiController.PauseGame();
        }
    }
    
    /// <summary>
    /// Ignores contacts slower than 1 and any before Setup finishes; otherwise damage equals impact
    /// speed, so a speed of 20 costs 20 life and sets the hit volume to 1 + 20/10 = 3.
    /// </summary>
    public virtual void  OnCollisionEnter (Collision other){
        if(other.relativeVelocity.magnitude > 1 && started){
            audioSource2.clip = sceneController.stuffHolder.hit_s;
            audioSource2.loop = false;
            audioSource2.volume = 1 + other.relativeVelocity.magnitude / 10;
            audioSource2.Play();
            life -= other.relativeVelocity.magnitude;
            sceneController.main_gui.UpdateDamage(life, maxLife);

            if(life<=0)StartCoroutine(DestroyHeli());
        }
    }
    
    /// <summary>
    /// Lands only while thrust is below both 0.35 and minThrust_val and the first contact belongs
    /// to one of landingGear_obj; tagged pads use PadLanding and other surfaces RegularLanding. The
    /// !landed check handles each landing once until TakeOff.
    /// </summary>
    public virtual void  OnCollisionStay (Collision other){
        if(other.contacts.Length==0)return;
        if(!landed && thrustInput < 0.35f && thrustInput < minThrust_val){
            if(other.contacts[0].thisCollider){
            
            
                for(j=0; j<landingGear_obj.Length; j++){
                    if(other.contacts[0].thisCollider.gameObject == landingGear_obj[j]){
                        if(other.collider.gameObject.CompareTag("LandingZone_heli")) PadLanding();
                        else RegularLanding();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Marks the craft landed, sets landCheck after 0.5 seconds, and clears it after another 0.5
    /// seconds if rotor speed is above 0.2.
    /// </summary>
    public virtual IEnumerator Check(){
        landed = true;
        yield return new WaitForSeconds(0.5f);
        landCheck = 1;
        yield return new WaitForSeconds(0.5f);
        if(rotor_Velocity > 0.2f)landCheck = 0;
    }
    
    /// <summary>
    /// Sets charge and repair rates to 6 each and notifies the game mode root and the game mode
    /// object; the charging loop starts only if audioSource2 is idle.
    /// </summary>
    public virtual void  PadLanding (){
        if(Debug.isDebugBuild)Debug.Log ("PAD LANDING");
        
        landed = true;
        batteryCharge = 6;
        danniFix = 6;
        if(sceneController.actual_gameMode_root)sceneController.actual_gameMode_root.SendMessage("Landed", SendMessageOptions.DontRequireReceiver);
        sceneController.main_gui.UpdateDamage(life, maxLife);

        sceneController.gameMode_obj.SendMessage("Landed", SendMessageOptions.DontRequireReceiver);
        
        if(!audioSource2.audio.isPlaying){
            audioSource2.clip = sceneController.stuffHolder.charging_s;
            audioSource2.volume = 0.8f;
            audioSource2.loop = true;
            audioSource2.audio.Play();
        }
    }
    
    public virtual void  CheckLanding (){}
    
    /// <summary>
    /// Unlike PadLanding, it leaves batteryCharge and danniFix as they are, which is zero after any
    /// TakeOff.
    /// </summary>
    public virtual void  RegularLanding (){
        landed = true;
    }
    
    /// <summary>
    /// Clears the landing counters and charge rates; audioSource2 is stopped only when it plays the
    /// charging clip, so a hit sound is not cut short.
    /// </summary>
    public virtual void  TakeOff (){
        if(Debug.isDebugBuild)Debug.Log ("TAKE OFF!!!");
        
        landing_check = 0;
        landed = false;
        landCheck = 0;
        batteryCharge = 0;
        danniFix = 0;
        
        if(audioSource2.isPlaying && audioSource2.clip == sceneController.stuffHolder.charging_s) audioSource2.Stop();
    }
    
    /// <summary>
    /// Any contact ending while landed counts as takeoff, including contacts not on the landing
    /// gear.
    /// </summary>
    public virtual void  OnCollisionExit (Collision other){
        if(landed)TakeOff();
    }
    
    /// <summary>
    /// Applies damage from outside callers; a life of exactly 0 still passes the guard. At or below
    /// 0 it waits 0.1 seconds, then calls DestroyHeli, which does nothing after its first run.
    /// </summary>
    public virtual IEnumerator Hit (Damage dmg_info){
        if (life < 0)yield break;
        life -= dmg_info.damage;
        sceneController.main_gui.UpdateDamage(life, maxLife);
        if(life <= 0){
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(DestroyHeli());
        }
    }


}
