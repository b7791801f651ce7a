/*
 * Mirrors a remote player's plane in a multiplayer match using the state held in multiplayer_obj.
 * Each frame the transform eases toward that object's position and rotation, and the control
 * surfaces, propellers, jet engines and engine sound are posed from its pitch, roll, turn and
 * thrust inputs. Start records the rest rotations of the control surfaces before the scene
 * controller's start1 flag allows setup to continue, because PlaneControls rotates every surface
 * relative to those stored values. Hit(float) sends damage as a network message through
 * multiplayerController instead of applying it. Other methods, called from elsewhere, switch
 * shadows, water particles, trails, smoke, destruction effects and weapon visuals.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MultiplayerPlaneController : MonoBehaviour {
	
	//remote plane info
	public bool isRemotePlane=false;
	
	public int v_type=0;// 0-plane, 1-helicopter
	public int player_index=0;

	public PlaneParts plane;
	
	public TrailRenderer[] trail_renderers;
	
	public bool isJetPlane=false;
	public JetEngineController[] jetEngine;
	public explosion_controller explosionController;
	
	public WheelCollider[] wheels;
	//part colliders
	public Collider main_coll;
	public Collider wing_coll_left;
	public Collider wing_coll_right;
	public Collider tail_coll;
	//all plane colliders
	public Collider[] colliders;
	//0-main  1-wing 2- tail
	public int[] parts_resistance;
	/// <summary>
	/// Reduced by Hit(int, float) for any part that is hit.
	/// </summary>
	public float life;
	
	public WeaponController weaponController;
	
	public Transform realThing;
	/// <summary>
	/// Pos1 and Pos2 fill these with the z component of realThing's rotation quaternion, not with
	/// an angle in degrees.
	/// </summary>
	public float rollRot1, rollRot2;

	/// <summary>
	/// Set true only by WeaponSetup, and it controls whether Update passes the water state on to
	/// weaponController.
	/// </summary>
	private bool combat_mode=false;

	public bool watered=false;
	public ParticleEmitter[] on_water_particles;
	
	public float pitchRot1, pitchRot2;
	
	/// <summary>
	/// Multiplied by Time.deltaTime in Update to give the fraction of the remaining rotation
	/// covered each frame.
	/// </summary>
	public float rotationDamping = 10.0f;
	
	
	private Vector3 wantedPosition;
	private Quaternion wantedRotation;

	public float damping;
	
	public float wantedRotZ;
	
	//bank on turns------------------------
	public float vel=0;
	public float smooth;
	private float zAngle;
	private float xAngle;
	private float yAngle;
	
	//shake and overheads related
	public float originalDamping;
	public float originalRotDamp;
	public float originalSmooth;

	public GameObject shadowTop;
	public GameObject shadowDown;
	
	public Vector3 relativePos;
	
	/// <summary>
	/// Update handles water particles only when this is true.
	/// </summary>
	private bool canLandOnWater=false;
	
	//common stuff
	public SceneController_game sceneController;
	
	public RaycastHit hit;
	public Transform bottom_sensor;//used to get plane pos..

	public GameObject myShadow;

	/// <summary>
	/// Maximum length of the shadow raycasts, both downward and upward.
	/// </summary>
	public float shadow_dist=20f;

	public bool trailOn=false;
	
	//stuff for multiplayer
	public MultiplayerObjectData multiplayer_obj;
	public MultiplayerNetworkController multiplayerController;
	
	
	public LayerMask shadow_raycast_mask;
	
	public Transform this_transform;
	//new stuff============================
	public int current_weapon=0;
	public Weapon[] weapons;//0==gun , 1-missile
	public Transform[] gun_holders;
	
	public AudioSource[] audio_sources;
	//0engine  1-weapons
	public float engine_audio_max_pitch;
	public float engine_audio_max_vol;
	
	
	private bool prev_water=false;
	private bool canShadow=false;
	/// <summary>
	/// Next Time.time when the shadow raycasts may run again.
	/// </summary>
	private float rayTimeCheck=0;
	
	/// <summary>
	/// Records which shadow is showing, so ShadowTop and ShadowDown set the objects' active state
	/// only when it changes.
	/// </summary>
	public bool topCheck=false;
	public bool downCheck=false;
	
	/// <summary>
	/// These counters are fields shared by several methods, so a loop in one method must not call
	/// another method that loops with the same field.
	/// </summary>
	private int j;
	private bool destroyed=false;
	
	private int i;
	private Quaternion tmp_rot;
	private bool wheel_contact=false;
	private string tmp_msg;
	/// <summary>
	/// Makes Detonate act only on its first call.
	/// </summary>
	private bool deton_check=false;
	
	//damage smoke effect
	public GameObject smoke_damage_effect;
	public JetEngineController smoke_damage_effect_controller;
	public GameObject smoke_damage_effect_obj;
	public bool smoke_damage_on=false;
	//============================
	
	private float fire_rate_calc;
	private GameObject actual_bullet;
	public bool respawn_yield;
	
    public virtual void OnDestroy() {
        multiplayerController = null;
    }

    public virtual void SetupPlayer(int id) {
    	player_index=id;
    }
    public virtual void Watered(bool stat) {
    	// The old value is kept first, so Update can see that the state changed and switch the
    	// emitters once.
    	prev_water=watered;
    	watered=stat;
    }
    public virtual void SetupMultiplayer(int p_id) {
  		player_index=p_id;
  		if(weaponController)
    		weaponController.player_index=player_index;   	
    }

    /// <summary>
    /// The damping values are copied before the wait, so Shake and ShakeOff work even before the
    /// scene starts. audio_sources[0] is the engine source and has to exist.
    /// </summary>
    public virtual IEnumerator Start() {
		Debug.Log("MultiplayerPlaneController      >>>>>>> Start()       step 1");
		sceneController=(SceneController_game)FindObjectOfType(typeof(SceneController_game));
		
		Debug.Log("MultiplayerPlaneController      >>>>>>> Start()       step 2");
	    this_transform=gameObject.transform;			
		Debug.Log("MultiplayerPlaneController      >>>>>>> Start()       step 3");
		originalDamping=damping;
		originalSmooth=smooth;
		originalRotDamp=rotationDamping;
		RecordRotations();

		Debug.Log("MultiplayerPlaneController      >>>>>>> Start()       step 4");
	
		// Yields once per frame until the scene controller sets start1. If FindObjectOfType found
		// no controller, this line throws.
		while(!sceneController.start1)
	 		yield return null;
		MainSetup();
		Debug.Log("MultiplayerPlaneController      >>>>>>> Start()       step 4");

      	audio_sources[0].loop=true;
  		audio_sources[0].Play();

      
    }//....end Start()....

	public virtual void RecordRotations()
	{
		// Each array gets the same length as its parts, except the ailerons, where only indexes 0
		// and 1 are filled and used.
		plane.start_rot_aileron = new Quaternion[plane.ailerons.Length];
		plane.start_rot_rudder = new Quaternion[plane.rudder.Length];
		plane.start_rot_elevator = new Quaternion[plane.elevator.Length];
		for (i = 0; i < plane.elevator.Length; i++)
			plane.start_rot_elevator[i] = plane.elevator[i].localRotation;
		plane.start_rot_aileron[0] = plane.ailerons[0].localRotation;
		plane.start_rot_aileron[1] = plane.ailerons[1].localRotation;
		for (i = 0; i < plane.rudder.Length; i++)
			plane.start_rot_rudder[i] = plane.rudder[i].localRotation;
	}

    public virtual void MainSetup() {
    	 // A kinematic body is not moved by gravity or forces, so only the interpolation in Update
    	 // moves the plane.
    	 gameObject.rigidbody.isKinematic=true;
    }

    public virtual void WeaponSetup() {
    	 weaponController.Setup();
    	 weaponController.SetupBody(realThing.gameObject.rigidbody);
    	 combat_mode=true;
    	 // Gives the weapon controller this plane's physics body and player index, and turns on
    	 // combat mode.
    	 weaponController.player_index=player_index;//this is important.. if this is not set then weapons wont be able to fire
    }

    public virtual void GetPos() {
		wantedPosition=realThing.position;
    }

    public virtual void Update () {
		// The raycasts run at most once every 0.3 seconds. The downward ray, in the plane's local
		// space, is tried first and the upward one only if it misses. canShadow is true when
		// either ray hits within shadow_dist on shadow_raycast_mask.
		if(Time.time>rayTimeCheck){
    		canShadow=false;
    		rayTimeCheck=Time.time+0.3f;
    		if(Physics.Raycast(gameObject.transform.position, gameObject.transform.TransformDirection(0, -1, 0), out hit, shadow_dist, shadow_raycast_mask)){
    			canShadow=true;   	
    		}
    		else if(Physics.Raycast(gameObject.transform.position, gameObject.transform.TransformDirection(0, 1, 0), out hit, shadow_dist, shadow_raycast_mask)){
    			canShadow=true;   	
    		}
    	}
    	
    	//decide which shadow to use
	    if(!(this_transform.localEulerAngles.z<=120) && !(this_transform.localEulerAngles.z>=240))
	    	ShadowDown();
	    else
	    	ShadowTop();
    	
    	
    	
    	
    	// t = Time.deltaTime*damping. With damping 5 at 60 fps, t≈0.083, so each frame the plane
    	// moves about 8% of the way toward the networked state. Values of t at or above 1 snap it
    	// there.
    	this_transform.position=Vector3.Slerp(transform.position, multiplayer_obj.position, Time.deltaTime*damping);
    	this_transform.rotation=Quaternion.Slerp(transform.rotation, multiplayer_obj.rotation, Time.deltaTime*rotationDamping);

        // Runs after the transform update and poses the moving parts from the same networked
        // inputs.
        PlaneControls();
	    
	    //turn on/off water particle emitters
	    if(canLandOnWater){
		    if(watered!=prev_water) 
		    	OnWaterParticles();
		    if(watered)
		    	OnWaterParticlesControl();
	    }
		//Control Weapons while in combat mode
		//control underwater status of weaponcontroller
		if(combat_mode && weaponController)
			weaponController.Watered(watered);
	    
    }//.....End Update().....
    
     /// <summary>
     /// Activates the top shadow only on the frame it takes over. When nothing was hit, it hides
     /// both shadows and clears both flags so the next hit can enable one again.
     /// </summary>
     public virtual void ShadowTop(){
    	if(!topCheck && canShadow){
    		topCheck=true;
    		downCheck=false;
    		
    		shadowTop.active=true;
    		shadowDown.active=false;    	
    	}else if(!canShadow){
    		topCheck=false;
    		downCheck=false;
    		
    		shadowTop.active=false;
    		shadowDown.active=false; 
    	}
    }//.....End ShadowTop()....
    
     public virtual void ShadowDown(){
    	if(!downCheck && canShadow){
    		topCheck=false;
    		downCheck=true;
    		
    		shadowTop.active=false;
    		shadowDown.active=true;  	
    	}else if(!canShadow){
    		topCheck=false;
    		downCheck=false;
    		
    		shadowTop.active=false;
    		shadowDown.active=false; 
    	}    
    
    }//....End ShadowDown()....
    
     /// <summary>
     /// Sets emit on every emitter to match the current watered state.
     /// </summary>
     public virtual void OnWaterParticles(){
     	if(on_water_particles!=null){
     		for(i=0;i < on_water_particles.Length;i++)
				if(watered)
					on_water_particles[i].emit=true;
     			else
     				on_water_particles[i].emit=false;
      	}
      }//....End OnWaterParticles()....
     
     /// <summary>
     /// Emission grows with realThing's speed. At speed 10 the range is 240 to 280, and at speed 3
     /// or below it is 0. realThing must have a rigidbody.
     /// </summary>
     public virtual void OnWaterParticlesControl(){
     	for(j=0;j<on_water_particles.Length;j++)
			if(on_water_particles[j] && on_water_particles[j].emit)
				if(realThing.gameObject.rigidbody.velocity.magnitude>3){
					on_water_particles[j].minEmission=realThing.gameObject.rigidbody.velocity.magnitude * 24;
					on_water_particles[j].maxEmission=realThing.gameObject.rigidbody.velocity.magnitude * 28;	
				}else{
					on_water_particles[j].minEmission=0;
					on_water_particles[j].maxEmission=0;				
				}
	
     }//....End OnWaterParticlesControl()....
     
	public virtual void Pos1() {
	    pitchRot1=realThing.rotation.x;
	    rollRot1=realThing.rotation.z;
	}//...End Pos1()....
	 
	public virtual void Pos2() {
	    pitchRot2=realThing.rotation.x;
	    rollRot2=realThing.rotation.z;
	}//...End Pos2()....
	   
	 /////////////////////   only rotate the parts
	public virtual void Shake() {
        rotationDamping=originalRotDamp*10;
        damping=originalDamping*3;
        smooth=0f;
    	
    }///....End Shake()....
   
    /// <summary>
    /// Restores the values captured in Start, so it is only meaningful after Start has run.
    /// </summary>
    public virtual void ShakeOff() {
    	rotationDamping=originalRotDamp;
    	damping=originalDamping;
        smooth=originalSmooth;

    }///....End ShakeOff()....
    
    /// <summary>
    /// Moves the part to layer 0 and adds a BoxCollider and Rigidbody, so physics takes it over.
    /// part must be a valid index into breackable_parts.
    /// </summary>
    public virtual void DestroyPart(int part) {
    	if(plane.breackable_parts[part]){
    		//should be a physical objects
    		plane.breackable_parts[part].layer=0;
    		plane.breackable_parts[part].AddComponent(typeof(BoxCollider));
    		plane.breackable_parts[part].AddComponent(typeof(Rigidbody)); 		
    	}
    }//....End DestroyPart....
    
	public virtual void DestroyPlane() {
			
		//show some destruction VFX
		if(!destroyed){
			destroyed=true;
			StartCoroutine(explosionController.Explode());
			audio.PlayOneShot(sceneController.stuffHolder.explosion);
		}
	}//.....End DestroyPlane()....
    //==============================

    public virtual void PlaneControls(){
		//elevator
		for(i=0;i<plane.elevator.Length;i++){//not a single elevator
			// Each elevator turns pitchInput×50 degrees about local X from its rest rotation. A
			// pitchInput of 0.5 gives 25°.
			tmp_rot=plane.start_rot_elevator[i]*Quaternion.Euler(multiplayer_obj.pitchInput*50, 0, 0);
			plane.elevator[i].localRotation=tmp_rot;
		}
		//left-right = aileron
		tmp_rot=plane.start_rot_aileron[0]*Quaternion.Euler(multiplayer_obj.rollInput*50, 0, 0);
		plane.ailerons[0].localRotation=tmp_rot;
		
		// The second aileron turns the opposite way to the first, so the two deflect in mirror.
		tmp_rot=plane.start_rot_aileron[1]*Quaternion.Euler(multiplayer_obj.rollInput*-50, 0, 0);
		plane.ailerons[1].localRotation=tmp_rot;
		
		//rudder
		for(i=0;i<plane.rudder.Length;i++){
			// Rudders turn −30 degrees about local Y for each unit of turnInput.
			tmp_rot=plane.start_rot_rudder[i]*Quaternion.Euler(0, multiplayer_obj.turnInput*-30, 0);
			plane.rudder[i].transform.localRotation=tmp_rot;
		}
		//propellers
		if(plane.propellers.Length>0){
			for(i=0;i<plane.propellers.Length;i++){
				var angles = plane.propellers[i].localEulerAngles;
				// The spin rate is 360 deg/s at zero thrust plus 720 per unit of thrust. At thrust
				// 1 that is 1080 deg/s, or three turns a second.
				angles.z += (360+720*multiplayer_obj.thrustInput)*Time.deltaTime;
				plane.propellers[i].localEulerAngles=angles;
			}
		}
		//Jet engines
		if(isJetPlane && jetEngine!=null){
			for(i=0;i<jetEngine.Length;i++){
				jetEngine[i].Thrust(multiplayer_obj.thrustInput);
			}
		}
		//engine audio
		if(audio_sources!=null && audio_sources.Length>0){
			// At thrust 0 the pitch is 1 and the volume 0, and both rise linearly with
			// thrustInput.
			audio_sources[0].pitch =1 + (engine_audio_max_pitch*multiplayer_obj.thrustInput);
			audio_sources[0].volume =engine_audio_max_vol*multiplayer_obj.thrustInput; 
		}
    
    }//.....End PlaneControls()......
    //========================
    
    public virtual void StartTrail() {
    	 // Turns the trail renderers on and gives the trails 0.8 s of length. SlowTrail shortens
    	 // them to 0.1 s and StopTrail hides them.
    	 trailOn=true;
    	 for(i=0;i<trail_renderers.Length;i++){
    	 	if(!trail_renderers[i].renderer.enabled)
    	 		trail_renderers[i].renderer.enabled=true;
    	 	trail_renderers[i].time=0.8f;
    	 }
    
    }//.....End StartTrail()....
    
    public virtual void SlowTrail() {
    	trailOn=false;
    	for(i=0;i<trail_renderers.Length;i++){
    		trail_renderers[i].time=0.1f;
    	}
    }//....End SlowTrail()....
    
    public virtual void StopTrail() {
    	trailOn=false;
    	for(i=0;i<trail_renderers.Length;i++){
    		trail_renderers[i].renderer.enabled=false;
    	}
    }//.... End StopTrail()....
    
    public virtual void Hit(float dmg) {
    	Debug.Log("Plane hit by bullet !!!    damage inflicted =  "+dmg);
	     // The message has the form HitSimple#<this plane's player_index>#<local plane
	     // id>#<damage>, and it is sent as reliable data.
	     tmp_msg="HitSimple#"+player_index+"#"+multiplayerController.myPlane_info.id+"#"+dmg;
	    //send data to Master server
	    multiplayerController.SendReliableData(tmp_msg);
    }//....End Hit()....
    
    // guns hit with a Damage
    public virtual void Hit(Damage dmg_info) {
    	Hit(dmg_info.damage);
    }
    
    // 0-plane   1- left wing    2-right wing   3-tail        
    public virtual void Hit(int part, float strength) {
    	// part indexes parts_resistance directly, so the array needs an entry for each part number
    	// passed. A tail hit (3) also lowers index 0. The int cast truncates: 50 − 2.7 gives 47.
    	life-=strength;//life is acutally the main plane body's life
    	parts_resistance[part]=(int)(parts_resistance[part]-strength);
    	if(part==3)
    		parts_resistance[0]=(int)(parts_resistance[0]-strength);
    }//....End Hit()....
    
        //for destroying parts during bullet hits
    public virtual void Detonate() {
    	// On the first call the body stops being kinematic so physics takes over, the wheel
    	// objects are hidden and the audio is muted.
    	if(!deton_check){
    		rigidbody.isKinematic=false;
    		deton_check=true;
    		
    		//turn off wheels
    		for(var i=0; i<wheels.Length; i++)
    			wheels[i].gameObject.active=false;
    		
    		audio.volume=0;
    	}
    	
    	
    }//...End Detonate function
	
	////////////////////////////
	
	public virtual void HandleSmokeDamage(){
		Debug.Log("MultplayerPlaneController          HandleSmokeDamage( )    1 ");
		// Creates at most one smoke effect until TurnOffSmokeDamage runs. It is parented to this
		// plane so it moves along, and it is driven at thrust 0.7 through its JetEngineController.
		if(!smoke_damage_on && smoke_damage_effect){
			smoke_damage_on=true;//back on
			Debug.Log("MultplayerPlaneController          HandleSmokeDamage( )    2 ");
			smoke_damage_effect_obj=(GameObject)Instantiate(smoke_damage_effect, transform.position, transform.rotation);
			smoke_damage_effect_obj.transform.parent=transform;
			
			smoke_damage_effect_controller=(JetEngineController)smoke_damage_effect_obj.GetComponent(typeof(JetEngineController));
			smoke_damage_effect_controller.Thrust(0.7f);
		}
	}//....End Hit Smoke()....
	
	public virtual void TurnOffSmokeDamage(){
		// Destroys the smoke object at once and clears the flag, so HandleSmokeDamage can spawn it
		// again later.
		if(smoke_damage_on && smoke_damage_effect_obj){
			DestroyImmediate(smoke_damage_effect_obj, false);
			smoke_damage_on=false;
		}		
	}//....End TurnOffSmokeDamage....
	
	//========================
	
    public virtual void Fire(int cw){
    	// A non-burst rigid weapon fires one physical bullet, a burst weapon starts ShootBurst,
    	// and anything else goes to ShootRaycast.
    	current_weapon = cw;
    	
    		if(!weapons[current_weapon].burstMode && weapons[current_weapon].isRigid_bullet)
    			ShootRigidBullet();
    		else if(weapons[current_weapon].burstMode)
    			StartCoroutine(ShootBurst());
    		else
    			ShootRaycast();
    	
    	
    }//..End Fire()....
    
    public virtual IEnumerator ShootBurst(){
    	//similar to the normal player controls script
    	int cw=current_weapon;
    	// Fires burst_shots+1 times, so burst_shots 2 gives three shots spaced burst_ratio seconds
    	// apart. current_weapon is reset on each pass because Fire may change it while the
    	// coroutine waits.
    	for(int j=0;j<(weapons[cw].burst_shots+1);j++){
    		current_weapon=cw;
    		if(weapons[current_weapon].isRigid_bullet)
    			ShootRigidBullet();
    		else
    			ShootRaycast();

    		yield return new WaitForSeconds(weapons[cw].burst_ratio);
    	}
    }//....End ShootBurst()....
    
    /// <summary>
    /// The bullet spawns at gun_holders[current_weapon], so gun_holders must follow the same order
    /// as weapons. The bullet is then pushed along its local z by shoot_force.
    /// </summary>
    public virtual void ShootRigidBullet(){
    	if(weapons[current_weapon].bullet_disp)
    		actual_bullet=(GameObject)Instantiate(weapons[current_weapon].bullet_disp, gun_holders[current_weapon].position, gun_holders[current_weapon].rotation);
    	actual_bullet.rigidbody.AddRelativeForce(0,0, weapons[current_weapon].shoot_force);
    	
    	//play sound
    	if(audio_sources!=null && (audio_sources.Length>1)){
			audio_sources[1].Stop();
			audio_sources[1].PlayOneShot(sceneController.stuffHolder.air_shot);
		}
    	
    }//....End ShootRigidBullet()....
    
    /// <summary>
    /// Spawns the weapon's bullet visual at the gun holder without adding any force, then plays the
    /// shot sound.
    /// </summary>
    public virtual void ShootRaycast(){
    	if(weapons[current_weapon].bullet_disp)
    		actual_bullet=(GameObject)Instantiate(weapons[current_weapon].bullet_disp, gun_holders[current_weapon].position, gun_holders[current_weapon].rotation);
    	
    	//play sound
    	if(audio_sources!=null && (audio_sources.Length>1)){
			audio_sources[1].Stop();
			audio_sources[1].PlayOneShot(sceneController.stuffHolder.air_shot);
		}
    	
    }//....End ShootRaycast()....
    
    //other stuff============
        
    public virtual void PrepareRespawn(){
    }//....End Respawn....
    
    public virtual void Main(){
    }//....End Main....
    
}
