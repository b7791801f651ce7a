/*
 * Flies a Rigidbody helicopter from an InputController. Update reads the four inputs, spins and
 * tilts the rotor transforms and tints their materials. It also drains or recharges battery and
 * life and copies both to the scene's playerInfo. FixedUpdate turns the same inputs into lift,
 * drag and torques, scaled by batteryEffector and signal. Start runs Setup before setting started,
 * which gates both loops. Landing-gear contact starts Check, which leads to PadLanding or
 * RegularLanding and a kinematic body; thrust of 0.15 or more calls TakeOff, and Hit starts
 * DestroyHeli once life reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HeliController : MonoBehaviour
{
    public bool proMode;
    public bool battery_cons;

    public Transform smoothedHeli;

    public int mass = 1500; // simulate helicopter's mass (in kilograms).
    public Vector3 inertiaTensor_vector; // if set, replaces default inertia tensor (calculated from collider bounds).
    public Vector3 centre; // adjust center of mass to make helicopter pitch/roll around correct point.

    public float potenzaRotore;
    public int enginePower;
    private float engineForce = 10;
    public Vector3 turningTorques = new Vector3(20000, 50000, 20000);
    public float pitchRecenterTorque = 0.8f;
    public float rollRecenterTorque = 0.8f;
    public Vector3 drag = new Vector3(4, 3, 2);
    public float angularDrag = 0.5f;
    private float groundEffectHeight = 20;

    // Basic movement properties
    private Vector3 hit2;
    /// <summary>
    /// Pose written by RespawnRecord and restored by Respawn; until a record exists it is the
    /// origin with identity rotation.
    /// </summary>
    private Vector3 respawnPosition;
    private Quaternion respawnRotation = Quaternion.identity;
    private int AreWePaused = 0;
    private float targetHeight = 0;
    private float groundHeight = 0;

    // For Animations
    private float rotorPower = 0.0f;
    private float rotorPitch = 0.0f;
    private float rotorVolume = 0.0f;

    private object mainRotorOriginalRotation;
    private float mainRotorSpin = 0;

    public float piroRate = 0.7f;

    public Material pale;
    public Material paleDietroMat;

    public float turnInput; 
    public float thrustInput;
    public float pitchInput;
    public float rollInput;

    public AudioSource audioSource2;

    public Transform mainRotor_axis;
    public Transform[] main_rotors;
    public Material main_rotors_mat;
    private Color main_rotors_color;
    public Transform back_rotor;
    public Material back_rotor_mat;
    private Color back_rotor_color;
    public Transform heightSensor;

    public Transform cameraMain;
    public Collider mainCameraColl;

    public float battery;
    public float batteryFull;

    public float life;
    public float maxLife;

    public float batteryEffector;

    public int batteryCharge;

    private int frenoPale;

    private float danni;
    private float danniFix;

    public Transform colpo;

    public float signal;

    //CONTROLLS VARIABLE
    public InputController inputController;

    public SceneController_game sceneController;

    public HeliSmoother mainHeliSmoother;

    private bool smoothCheck;

    public int batteryDisplayCheck = 0;

    public float relativeRotation = 0;

    public int rotMod = 1;

    public bool raceStarted;

    public void Respawn ()
    {
        transform.position = respawnPosition;
        transform.rotation = respawnRotation;
    }

    public void RespawnRecord ()
    {
        respawnPosition = transform.position;
        respawnRotation = transform.rotation;
    }

    /// <summary>
    /// Needs a GameObject named SceneController with a SceneController_game component. The battery
    /// value held at this point becomes batteryFull, so battery must already hold the full charge.
    /// </summary>
    public void Setup ()
    {
        sceneController = GameObject.Find("SceneController").GetComponent<SceneController_game>();
        inputController = sceneController.inputController;
        cameraMain = sceneController.main_camera.transform;
        sceneController.smoothedTarget = this.smoothedHeli;
    
        batteryDisplayCheck = 0;

        // Keeps the main camera's collider from pushing against the helicopter.
        Physics.IgnoreCollision(sceneController.mainCamera_coll.collider, this.collider);

        signal = 1;

        useGUILayout = false;

        life = maxLife;

        batteryEffector = 1;

        batteryFull = this.battery;

        sceneController.playerInfo.battery = battery;
        sceneController.playerInfo.life = life;

        sceneController.playerInfo.max_batt = batteryFull;
        sceneController.playerInfo.maxLife = maxLife;

        // Called after all four playerInfo values are set, so it works on the fresh numbers.
        sceneController.playerInfo.MyNormalize();

        GetComponent<Rigidbody>().mass = mass;
        GetComponent<Rigidbody>().angularDrag = angularDrag;
        GetComponent<Rigidbody>().centerOfMass = centre;
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
    }

	/// <summary>
	/// Sets engineForce to zero; FullForce puts it back to 10.
	/// </summary>
	public void MidForce()
	{
		engineForce = 0;
	}
	
	public void FullForce()
	{
		engineForce = 10;
	}
	
	/// <summary>
	/// Refills battery and clears danni; life is left as it is.
	/// </summary>
	public void Restart()
	{
		danni = 0;
    	this.battery = batteryFull;
    }

	/// <summary>
	/// Setup must finish before started is set, because Update and FixedUpdate read scene
	/// references only once started is true.
	/// </summary>
	public void Start ()
	{
        Setup();
        started = true;
	}

    private Color color;
    private RaycastHit hit;
    public bool landed;
    private float t;

    public bool started;

    private Vector3 dragDirection;
    private Vector3 dragForces;
    private float pitch;
    private float pitchDampingFactor;
    private float roll;

    public void Update ()
    {

    turnInput = inputController.turn_input;
    thrustInput = inputController.thrust_input;
    pitchInput = inputController.elevator_input;
    rollInput = inputController.roll_input;

 	if(started && !destroyed)   
	{
		// Main rotor alpha follows potenzaRotore/10, so 5 gives 0.5.
		main_rotors_color = new Color(255, 255, 255, potenzaRotore/10);
		main_rotors_mat.color = main_rotors_color;
	
		back_rotor_color = new Color(255, 255, 255, .6f);
		// Tail rotor alpha is the size of turnInput, so -0.4 and 0.4 both give 0.4.
		if(turnInput > 0)
		    back_rotor_color = new Color(255, 255, 255, turnInput);
		else
		    back_rotor_color = new Color(255, 255, 255, turnInput*-1);
		back_rotor_mat.color = back_rotor_color; 	    
	        
	    // With two rotors they spin in opposite directions at (720 + thrust*600) degrees per
	    // second, e.g. thrust 0.5 gives 1020. Multiplying by frenoPale stops them when it is 0.
	    // The array needs at least one element.
	    if(main_rotors.Length > 1)
	    {
		    Vector3 my_pos = main_rotors[0].localEulerAngles;
		    my_pos.y = main_rotors[0].localEulerAngles.y + (720 + thrustInput*100*6)*frenoPale*Time.deltaTime;
	        main_rotors[0].localEulerAngles = my_pos;
		    
		    Vector3 my_pos2 = main_rotors[1].localEulerAngles;
		    my_pos2.y = main_rotors[1].localEulerAngles.y + (-720 + thrustInput*100*-6)*frenoPale*Time.deltaTime;
	        main_rotors[1].localEulerAngles = my_pos2;    
	    }
	    else
	    {
		    Vector3 my_pos3 = main_rotors[0].localEulerAngles;
		    my_pos3.y = main_rotors[0].localEulerAngles.y + (720 + thrustInput*100*6)*frenoPale*Time.deltaTime;
	        main_rotors[0].localEulerAngles = my_pos3;
	    }

		// In proMode the rotor axis tilts up to 13 degrees against the input: pitchInput 1 sets z
		// to -13 and rollInput sets x the same way.
		if(proMode == true)
		{
		    Vector3 my_pos4 = back_rotor.localEulerAngles;
		    my_pos4.z = back_rotor.localEulerAngles.z + 3600*(turnInput+thrustInput)*Time.deltaTime;
	        back_rotor.localEulerAngles = my_pos4;

		    Vector3 my_pos5 = mainRotor_axis.localEulerAngles;
		    my_pos5.z = (0 + 13 * pitchInput * -1);
	        mainRotor_axis.localEulerAngles = my_pos5;

		    // Reads the angles again so the z tilt set just above is kept when x is written.
		    Vector3 my_pos7 = mainRotor_axis.localEulerAngles;
		    my_pos7.x = (0 + 13 * rollInput * -1);
	        mainRotor_axis.localEulerAngles = my_pos7;
	     
		}
		else
		{
		    // Outside proMode the tail rotor spin follows pitchInput instead of turn and thrust.
		    Vector3 my_pos6 = back_rotor.localEulerAngles;
		    my_pos6.z = back_rotor.localEulerAngles.z + 3600*(pitchInput*2)*Time.deltaTime;
	        back_rotor.localEulerAngles = my_pos6;
	     
		}

		groundHeight = heightSensor.position.y;
	
		// Low thrust zeroes frenoPale, so the blades stop on the next frame until thrust returns
		// to 0.15.
		if(thrustInput < .15f)
		{
		    potenzaRotore = 0;
		    frenoPale = 0;
		}

		//BATTERY
		battery += batteryCharge*4*Time.deltaTime;
		
		//DANNI BASE
		life += danniFix*4*Time.deltaTime;
  
		//PlayerInfo
	    sceneController.playerInfo.battery = battery;
	    sceneController.playerInfo.life = life;
	    sceneController.playerInfo.MyNormalize();
		
		// Each second, thrust and the size of pitch each drain that many units, so full thrust and
		// full pitch drain 2 units per second. Recharge from batteryCharge is added above before
		// the clamps.
		if(battery_cons == true)
		{
		//LOGICA DI FUNZIONAMENTO BATTERIA
		    if(thrustInput > 0)
		    {  
		    	battery -= thrustInput * Time.deltaTime;
		    }
		    
		    if(pitchInput > 0 && battery > 0)
		    {  
		    	battery -= pitchInput * Time.deltaTime;
		    }
		    
		    if(pitchInput < 0 && battery > 0)
		    { 
		    	battery -= (pitchInput * -1) * Time.deltaTime;
		    }
		    
		    // An empty battery sets batteryEffector to 0, which removes lift and the
		    // battery-scaled torques in FixedUpdate.
		    if(battery < 0)
		    { 
		    	battery = 0;
			    batteryEffector = 0;
		    	frenoPale = 0;
		    }
		    
		    if(battery > batteryFull)
		       battery = batteryFull;
		       
	        // With batteryFull 90, a battery between 2 and 10 gives 0.7 and one between 15 and
	        // 22.5 gives 0.85. Above 22.5 it returns to 1 only once raceStarted is true.
	        if(battery < batteryFull/9 && battery > 2)   
	           batteryEffector = .7f;
	       
	        if(battery < batteryFull/4 && battery > batteryFull/6)
	           batteryEffector = .85f;  
	           
	        if(battery > batteryFull/4 && raceStarted == true)
	           batteryEffector = 1;       
	       //LOGICA DI FUNZIONAMENTO BATTERIA
       }
       //DANNI
       if(life > maxLife)
          life = maxLife;
          
       // While pad-landed, danniFix 6 restores 24 life per second; life is kept between 0 and
       // maxLife.
       if(life < 0)
       {
          life = 0;
       }
       
	   // Enough thrust ends a landing, unfreezes the body and re-enables the blade spin. With
	   // thrust 0.6 the engine pitch is 2.1, or 1.4 when battery is 10 or less.
	   if(thrustInput >= 0.15f)
	   {
	   
	       if(landed)
	       {
	           TakeOff();
	           landed = false;
	       }
	       
		   if(GetComponent<Rigidbody>().isKinematic)
		   {
		       GetComponent<Rigidbody>().isKinematic = false;
		   }
		    
		   frenoPale = 1;
		   
		   if(battery > 10)
		   {
		   		GetComponent<AudioSource>().pitch = 1.5f + thrustInput;
		   }
		   else //BATTERIA SCARICA
		   {
		   		GetComponent<AudioSource>().pitch = 1.3f + thrustInput/6;
		   }
	   }
	   else
			GetComponent<AudioSource>().pitch = 1.3f + thrustInput;
   	}
    }


	public void FixedUpdate()
	{
		if(started && !destroyed)
		{

    		if(!landed)
    		{
				// Drag works in local axes and scales with speed, so it grows with its square: 10
				// m/s along local z with drag.z 2 gives -200 N on that axis.
				dragDirection = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
				dragForces = -Vector3.Scale(dragDirection, drag)*GetComponent<Rigidbody>().velocity.magnitude;
				GetComponent<Rigidbody>().AddForce(transform.TransformDirection(dragForces));
			}

			// Only this lift line depends on thrustInput > 0; the torque block below runs whatever
			// the thrust. With thrust 0.5, enginePower 20000 and effector 0.85, lift is 8500 N
			// along local up.
			if(thrustInput > 0)
			    GetComponent<Rigidbody>().AddRelativeForce(0, thrustInput * enginePower * batteryEffector * signal, 0);
				
			    if(!landed)
			    {
					pitch = Mathf.Asin(transform.forward.y);
				
					// Weakens pitch torque as the nose nears vertical in the pushed direction. At
					// a 45 degree nose-down pitch with positive input the factor is 0.5; with
					// negative input it clamps to 1.
					pitchDampingFactor = 1 - Mathf.Clamp01(-pitch * Mathf.Sign(pitchInput) / (Mathf.PI / 2));

					GetComponent<Rigidbody>().AddTorque(transform.right * turningTorques.x * (pitchInput*20) * pitchDampingFactor);
						
					if(!landed)
					{
							// Outside proMode, roll torque comes from turnInput scaled by the size
							// of pitch, so turning banks only when the nose is tilted. proMode
							// uses rollInput instead.
							if(proMode == false)
							{
								GetComponent<Rigidbody>().AddTorque(-transform.forward *turningTorques.z * ((turnInput)/20) * Mathf.Abs(pitch) * batteryEffector);
							}
							else
							{
								GetComponent<Rigidbody>().AddTorque(-transform.forward *turningTorques.z * (rollInput*10) * batteryEffector);
							}


							// Restoring torques grow with the arcsine of the forward and right
							// axes' height, pushing the body back toward level.
							pitch = Mathf.Asin(transform.forward.y);
							GetComponent<Rigidbody>().AddTorque(transform.right * pitchRecenterTorque * turningTorques.x * pitch);
								
							roll = Mathf.Asin(transform.right.y);
							GetComponent<Rigidbody>().AddTorque(-transform.forward * rollRecenterTorque * turningTorques.z * roll);
					}
							
							// Yaw torque sits inside the airborne block, so it stops while landed.
							GetComponent<Rigidbody>().AddTorque(transform.up * turningTorques.y * (turnInput/7)*batteryEffector);
					}
			
		}

	}
	
	public GameObject mainRotorMesh;
	public GameObject secRotorMesh;

	private bool destroyCheck;
	
	private bool destroyed;
	
	//PROVA
	private bool lowBattery;
	
	//Landed check
	private int landCheck;

	/// <summary>
	/// Runs once through destroyCheck and is skipped when lowBattery is set. It cuts lift, silences
	/// the engine and sets destroyed, which halts both update loops. Each rotor mesh is unparented
	/// with a new collider and Rigidbody and pushed away.
	/// </summary>
	public IEnumerator DestroyHeli()
	{
		if(!destroyCheck && !lowBattery)
		{
			destroyCheck = true;
			batteryEffector = 0;
			GetComponent<Rigidbody>().AddForce(0, -5, 0);
			GetComponent<Rigidbody>().AddTorque(10, -5, 5);
			GetComponent<AudioSource>().Stop();
			
			destroyed = true;
			
			mainRotorMesh.AddComponent(typeof(BoxCollider));
			mainRotorMesh.AddComponent(typeof(Rigidbody));
			mainRotorMesh.transform.parent = null;
			mainRotorMesh.rigidbody.AddForce(3, -5, 1);
			
			secRotorMesh.AddComponent(typeof(BoxCollider));
			secRotorMesh.AddComponent(typeof(Rigidbody));
			secRotorMesh.transform.parent = null;
			secRotorMesh.rigidbody.AddForce(1, -3, 3);

			yield return new WaitForSeconds(4);
	}
	
	}

	/// <summary>
	/// Only the first contact is checked; it must be on a LandingGear collider with thrust below
	/// 0.35. Every stay frame starts a new Check, and landing completes once landCheck is 1; a
	/// LandingZone_heli tag selects charging.
	/// </summary>
	public void OnCollisionStay(Collision other)
	{
		if(other.contacts.Length != 0)
		{

		if(other.contacts[0].thisCollider && other.contacts[0].thisCollider.gameObject.CompareTag("LandingGear") && thrustInput < 0.35f)
		{
			StartCoroutine(Check());
			
			if(landCheck > 0)
			{
			
			    if(other.collider.gameObject.CompareTag("LandingZone_heli"))
			       PadLanding();
			    else
			    	RegularLanding();
			}
		}
		}
	}

	/// <summary>
	/// Setting landed at once stops drag and torques. A second later landCheck allows landing, and
	/// after another second it is cleared if potenzaRotore is above 0.2.
	/// </summary>
	public IEnumerator Check()
	{
	    		
	    		landed = true;

	    		yield return new WaitForSeconds(1);
				
				landCheck = 1;
				
				yield return new WaitForSeconds(1);
	    
	    		if(potenzaRotore > 0.2f)
	    		   landCheck = 0;
	    
	}

	/// <summary>
	/// Freezes the body and sets battery and life recharge to 24 per second through Update, then
	/// refreshes the damage display. It starts the looping charging clip only if audioSource2 is
	/// idle.
	/// </summary>
	public void PadLanding()
	{
			Debug.Log("PAD LANDING");
	    		
	    		landed = true;
	    		
	    		GetComponent<Rigidbody>().isKinematic = true;
	    		
	    		batteryCharge = 6;
	    		danniFix = 6;
	    		
	    		GetComponent<Rigidbody>().AddForce(0,0,0);
	    		
	    		sceneController.main_gui.UpdateDamage(life, maxLife);
	    		
	    		if(audioSource2.audio.isPlaying == false)
    			{
    				audioSource2.clip = sceneController.stuffHolder.charging_s;
    				audioSource2.loop = true;
    				audioSource2.audio.Play();
    			}
	}
	
	/// <summary>
	/// Freezes the body without charging.
	/// </summary>
	public void RegularLanding()
	{
					landed = true;
	    		
	    			GetComponent<Rigidbody>().isKinematic = true;
	}
	
	/// <summary>
	/// Clearing landCheck means a new landing needs another Check delay. Only the charging clip is
	/// stopped, so other audioSource2 sounds keep playing.
	/// </summary>
	public void TakeOff()
	{
			Debug.Log("TAKE OFF!!!");
		
		    	landed = false;
		    	landCheck = 0;
	    		
	    		batteryCharge = 0;
	    		danniFix = 0;
	    		
	    		if(audioSource2.isPlaying && audioSource2.clip == sceneController.stuffHolder.charging_s)
	    		   audioSource2.Stop();
	}
	
	public void OnCollisionExit(Collision other)
	{
	
	}
	
	public void OnCollisionEnter(Collision other)
	{
	}

	/// <summary>
	/// Ignored once life is 0 or less. For example, life 30 hit for 40 drops to -10 and starts
	/// DestroyHeli.
	/// </summary>
	public void Hit(Damage dmg_info)
	{
		if(life > 0)
		{

			life -= dmg_info.damage;
			sceneController.main_gui.UpdateDamage(life, maxLife);
			
	    	if(life <= 0)
	    	{
	    		StartCoroutine(DestroyHeli());
	    		return;
	    	}
	    }
	}

public void OnTriggerEnter(Collider other)
{
}
public Collider heliTopCollider;

public Collider ceiling1;
public Collider ceiling2;
public Collider ceiling3;
}
