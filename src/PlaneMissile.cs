/*
 * Drives a fired missile. Fire detaches it, turns on physics and plays the launch sound. Update
 * then pushes it forward until thrust_time runs out, lets gravity act after that, and can turn it
 * toward the target. It detonates either by coming within detect_range or by entering a trigger.
 * Detonation applies force and a Hit message to every rigidbody within explosion_range, then
 * removes the object. The exploded flag keeps the two detonation paths from firing twice.
 */
using UnityEngine;
using System.Collections;

public class PlaneMissile : MonoBehaviour {
	
	public bool isHoming;
	public float homing_speed;
	
	public float power;
	
	public float detect_range;
	public float explosion_range;
	
	public Transform target;
	
	public ParticleEmitter explosion;
	
	public SceneController_game sceneController;
	
	public JetEngineController jet_engine;
	
	public bool armed;
	
	public float dist;
	
	public float thrust_power;
	public float thrust_time;	
	private float thrust_endTime;
	
	public bool exploded;
	
	Quaternion wantedRotation;
	
	public float power_2;
	private Collider[] colliders;
	private int i;
	private Damage dmg_info;
	
	void Start() {
		
	}
	
	void OnEnable() {
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
	}
	
	/// <summary>
	/// Must be started with StartCoroutine. armed gates both detonation paths, so nothing can set
	/// the missile off during the first 0.1 s. The second wait lets the start clip finish before
	/// the loop clip takes over.
	/// </summary>
	IEnumerator Fire(Transform tgt){
		target = tgt;
		
		//start ignition
		jet_engine.Thrust(40);
		
		
		transform.parent = null;
		collider.isTrigger = true;
		
		
		thrust_endTime = Time.time + thrust_time;
		
		
		rigidbody.isKinematic = false;
		rigidbody.useGravity = false;
		
		// Initial kick at double thrust_power; Update then adds thrust_power each frame until
		// thrust_endTime.
		rigidbody.AddRelativeForce(0, 0, thrust_power * 2);
		
		audio.volume = 3;
		
		//play sound
		audio.PlayOneShot(sceneController.stuffHolder.missile_start);
		
		yield return new WaitForSeconds(0.1F);
		
		armed = true;
		
		yield return new WaitForSeconds(sceneController.stuffHolder.missile_start.length - 0.1F);
	
		audio.clip = sceneController.stuffHolder.missile_loop;
		audio.loop = true;
		audio.Play();
		
		
	}
	
	void Update () {
		
		if(armed && !exploded){
							
			if(Time.time < thrust_endTime){
				
				rigidbody.AddRelativeForce(0, 0, thrust_power);
				
				
			} else {


				if(!rigidbody.useGravity){
					rigidbody.useGravity = true;
				}
			}
			
			
			
			if(isHoming){
								
				wantedRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
	            // The lerp factor scales with frame time: a homing_speed of 2 at 50 fps turns 4%
	            // of the remaining angle per frame.
	            transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, Time.deltaTime * (homing_speed));
				
				
			}
			
			
			//detect target
			dist = Vector3.Distance(transform.position, target.position);
			if(dist <= detect_range){
				StartCoroutine(Detonate());
				
				
				return;
			}
			
		}
		
	}
	
	
	void OnTriggerEnter() {
		if(armed && !exploded){
			StartCoroutine(Detonate());
		}
	}
	
	IEnumerator Detonate(){
		
		if(!exploded){
			
			exploded = true;
			
			//stop thrust
			jet_engine.Thrust(0);
			
			
			audio.PlayOneShot(sceneController.stuffHolder.explosion);
			
			if(explosion){
				explosion.Emit(60);
			}
			
			
			Debug.Log("Missile DETONATE !!!! ");
			
			colliders = Physics.OverlapSphere(transform.position, explosion_range);
			rigidbody.isKinematic = true; 
			
			renderer.enabled = false;
			collider.isTrigger = true;
			for(i = 0; i < colliders.Length; i++){
				if(!colliders[i]){continue;}
			    if(colliders[i].rigidbody) {
					
					dmg_info = new Damage(power);
				    colliders[i].rigidbody.AddExplosionForce(power_2, transform.position, explosion_range, 3.0F);
					colliders[i].gameObject.SendMessage("Hit", dmg_info, SendMessageOptions.DontRequireReceiver);
					
			    }
			}
			
			Debug.Log("Missile DETONATE !!!!  ALL DONE ");
			
			
			
			Destroy(rigidbody);
			Destroy(collider);
			
			// The object lingers for two seconds with its renderer, rigidbody and collider gone,
			// then is destroyed.
			yield return new WaitForSeconds(2);
		
			Destroy(gameObject);
			
		} else {
			yield break;
		}
		
	}
	
	
}
