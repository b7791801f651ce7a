/*
 * Runs a launch sequence in order: HookPlane parents the plane and its smoother under
 * shuttleHolder and makes them kinematic, Ignition counts down with engine and smoke effects
 * before setting ignited, and FixedUpdate then pushes the rocket up until ignitionEndTime. After
 * that, Separate releases tanks 1 and 2, then tank 0 and the smoother a second later, and five
 * seconds on restores the GUI and calls ControlPlane. ControlPlane moves the plane onto the
 * free-flying smoother's pose and gives it physics control again. HookPlane must run before
 * ignition, since it sets this_rigidbody, plSm_rigid and plSm_coll, which the later steps read.
 * Reset restores the tanks to the positions captured in Start.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class RocketController : MonoBehaviour {
	
	private Rigidbody this_rigidbody;
	public Rigidbody[] fuelTanks;
	/// <summary>
	/// Read by index in parallel with fuelTanks; Separate uses indices 0, 1 and 2, together with
	/// fuelTanksDetachTorque.
	/// </summary>
	public Vector3[] fuelTanksDetachForce;
	public Vector3[] fuelTanksDetachTorque;
	public Vector3[] fuelTanksStartPos;
	public ParticleEmitter platformBaseSmoke;
	public JetEngineController[] jetEngines;
	public float accelleration = 1.0f;
	public float rocketForce;
	public float thrustTime;
	public Transform shuttleHolder;
	public bool ignited;
	public float ignitionEndTime;
	public AudioSource audio_source_1;
	public AudioSource audio_source_2;
	public AudioSource audio_source_3;
	public Rigidbody planeRigidbody;
	public RocketModeController gameModeController;
	public PlaneController plController;
	private Rigidbody plSm_rigid;
	private Collider plSm_coll;
	/// <summary>
	/// Blocks a second Ignition from starting; Ignition never clears it, only Reset does.
	/// </summary>
	private bool beingIgnited = false;
	private float startT;
	public float actualForce;
	/// <summary>
	/// Shared loop index used by both Ignition and FixedUpdate.
	/// </summary>
	private int i;
	
	public void Start () {
		platformBaseSmoke.emit=false;
		gameModeController = (RocketModeController)FindObjectOfType(typeof(RocketModeController));
		if(fuelTanks != null){
			// Captured once so Reset can put detached tanks back in place.
			fuelTanksStartPos = new Vector3[fuelTanks.Length];
			for (int i = 0; i<fuelTanks.Length; i++){
				fuelTanks[i].isKinematic = true;
				fuelTanksStartPos[i] = fuelTanks[i].transform.localPosition;
			}
		}
	}
	


	public void Reset(){
		//used to reset the rocket before the next game start
		rigidbody.isKinematic = true;
		beingIgnited = false;
		if(fuelTanks != null){
			for (int i = 0; i<fuelTanks.Length; i++){
				fuelTanks[i].isKinematic = true;
				// Separate detaches tanks to the scene root, so they are re-parented before
				// localPosition is restored.
				fuelTanks[i].transform.parent = transform;
				fuelTanks[i].transform.localPosition = fuelTanksStartPos[i];
			}
		}
	}
	
	public void HookPlane(PlaneController pC){
		//the shuttle rides in the shuttleHolder until Separate frees the smoothed plane and ControlPlane gives the control back
		this_rigidbody = rigidbody;
		plController = pC;
		planeRigidbody = plController.rigidbody;
		plController.DeactivateSmoother();
		plController.enabled = false;
		planeRigidbody.isKinematic = true;
		plController.transform.parent = shuttleHolder;
		plController.transform.localPosition = Vector3.zero;
		plController.transform.localRotation = Quaternion.identity;
		plController.planeSmoother.transform.parent = shuttleHolder;
		plController.planeSmoother.transform.localPosition = Vector3.zero;
		plController.planeSmoother.transform.localRotation = Quaternion.identity;
		// The smoother gets a temporary Rigidbody and BoxCollider so it can fly free after
		// separation; ControlPlane destroys both.
		plSm_rigid = (Rigidbody)plController.planeSmoother.gameObject.AddComponent(typeof(Rigidbody));
		plSm_rigid.isKinematic = true;
		plSm_coll = (Collider)plController.planeSmoother.gameObject.AddComponent(typeof(BoxCollider));
	}
	
	public IEnumerator Ignition(){
		if (!ignited && !beingIgnited){
			actualForce = 0;
			beingIgnited = true;
			startT = Time.time + 3;
			platformBaseSmoke.maxEmission = 0;
			platformBaseSmoke.emit=true;
			audio_source_2.Play();
			while(Time.time < startT){
				for (i = 0; i<jetEngines.Length; i++)
					jetEngines[i].Thrust2(((startT - Time.time)/3) - 0.3f);
				// Smoke falls from 10 * 3/1.1 ≈ 27.3 to 0 over the countdown.
				platformBaseSmoke.maxEmission = 10 * ((startT - Time.time)/1.1f);
				yield return null;
			}
			audio_source_1.Play();
			yield return new WaitForSeconds(1.5f);
			ignited = true;
			// FixedUpdate thrusts while Time.time is below this value.
			ignitionEndTime = Time.time + thrustTime ;
			yield return new WaitForSeconds(0.5f);
			platformBaseSmoke.emit=false;
		}
	}
	
	public IEnumerator Separate(){
		if (ignited){
			// Cleared before the first yield, so FixedUpdate, which runs every physics step after
			// ignitionEndTime, starts Separate only once.
			ignited = false;
			audio_source_3.Play();
			this.collider.isTrigger = true;
			if(fuelTanks != null){
				fuelTanks[1].transform.parent = null;
				fuelTanks[1].isKinematic = false;
				// Each released body takes the rocket's velocity and spin, so it carries on with
				// the rocket's motion before the detach force acts.
				fuelTanks[1].velocity = this_rigidbody.velocity;
				fuelTanks[1].angularVelocity = this_rigidbody.angularVelocity;
				fuelTanks[1].interpolation = RigidbodyInterpolation.Interpolate;
				fuelTanks[1].AddRelativeForce(fuelTanksDetachForce[1]);
				fuelTanks[1].AddRelativeTorque(fuelTanksDetachTorque[1]);
				
				fuelTanks[2].transform.parent = null;
				fuelTanks[2].isKinematic = false;
				fuelTanks[2].velocity = this_rigidbody.velocity;
				fuelTanks[2].angularVelocity = this_rigidbody.angularVelocity;
				fuelTanks[2].interpolation = RigidbodyInterpolation.Interpolate;
				fuelTanks[2].AddRelativeForce(fuelTanksDetachForce[2]);
				fuelTanks[2].AddRelativeTorque(fuelTanksDetachTorque[2]);
				
			}
			yield return new WaitForSeconds(1);
		
			// This runs outside the null check, so Separate needs at least three tanks and
			// matching force and torque arrays.
			fuelTanks[0].transform.parent = null;
			fuelTanks[0].isKinematic = false;
			fuelTanks[0].velocity = this_rigidbody.velocity;
			fuelTanks[0].angularVelocity = this_rigidbody.angularVelocity;
			fuelTanks[0].interpolation = RigidbodyInterpolation.Interpolate;
			fuelTanks[0].AddRelativeForce(fuelTanksDetachForce[0]);
			fuelTanks[0].AddRelativeTorque(fuelTanksDetachTorque[0]);
			
			plController.planeSmoother.transform.parent = null;
			plSm_rigid.isKinematic = false;
			plSm_rigid.velocity = this_rigidbody.velocity;
			plSm_rigid.interpolation = RigidbodyInterpolation.Interpolate;
			plSm_rigid.angularVelocity = this_rigidbody.angularVelocity;
			// Pushes the smoother along its local up axis with a slight pitch torque.
			plSm_rigid.AddRelativeForce(new Vector3(0,1500,0));
			plSm_rigid.AddRelativeTorque(new Vector3(-5,0,0));
			yield return new WaitForSeconds(5);
			
			gameModeController.NormalGUI();
			
			ControlPlane();
			
		}
	}
	
	public void ControlPlane() {
		plController.transform.parent = null;
		planeRigidbody.isKinematic = false;
		planeRigidbody.position = plSm_rigid.position;
		planeRigidbody.rotation = plSm_rigid.rotation;
		planeRigidbody.velocity = plSm_rigid.velocity;
		planeRigidbody.angularVelocity = plSm_rigid.angularVelocity;
		plController.enabled = true;
		Destroy(plSm_rigid);
		Destroy(plSm_coll);
		StartCoroutine(plController.ActivateSmoother());
	}
	
	public void FixedUpdate(){	
		if (ignited){
			// Eases toward rocketForce, e.g. with 0 and 100, fixedDeltaTime 0.02 and accelleration
			// 1, the first step gives 2; the check stops updating once it is reached.
			if (actualForce < rocketForce)	actualForce = Mathf.Lerp(actualForce,rocketForce,Time.fixedDeltaTime * accelleration);
			if (Time.time < ignitionEndTime){
				// Engines get the thrust as a 0 to 1 fraction of rocketForce.
				for ( i = 0; i<jetEngines.Length; i++) jetEngines[i].Thrust2(actualForce/rocketForce);
				this_rigidbody.AddRelativeForce(0,actualForce,0);
			}else if (Time.time >= ignitionEndTime){
				for ( i = 0; i<jetEngines.Length; i++) jetEngines[i].Thrust2(0);
				StartCoroutine(Separate());
			}
		}
	}
}
