using UnityEngine;
using System.Collections;

// A coin of a Carrier Ops airstrip (CarrierAirstripInfo.coins): flying through it tells the
// CarrierOpsController, whose CoinReached() shows the next coin or, after the last, lets the plane land.
[System.Serializable]
public class CarrierCoinTrigger : MonoBehaviour {

	public float rot_speed;
	public CarrierOpsController carrierOpsController;
	public ParticleEmitter particle_effect;
	private bool triggered;

	public virtual void Start(){
		carrierOpsController = (CarrierOpsController)FindObjectOfType(typeof(CarrierOpsController));
	}

	public virtual void Update(){
		Vector3 angles = transform.localEulerAngles;
		// Spins about local y at rot_speed degrees per second.
		angles.y += rot_speed * Time.deltaTime;
		transform.localEulerAngles = angles;
	}

	public virtual void OnTriggerEnter(Collider coll){
		// Entries in the first 3 s after load are ignored, and triggered counts each coin once.
		if(Time.timeSinceLevelLoad > 3 && !triggered)
			StartCoroutine(Triggered());
	}

	public virtual IEnumerator Triggered(){
		triggered = true;
		// The coin hides at once, but the object stays active 1.5 s so the particles can play.
		renderer.enabled = false;
		particle_effect.Emit(80);
		carrierOpsController.CoinReached();
		yield return new WaitForSeconds(1.5f);
		gameObject.SetActiveRecursively(false);
	}
}
