/*
 * Scores the plane for flying close to terrain, using one ray cast down and, if that misses, one
 * cast up from the object's own transform. It stays idle until Setup has stored its settings and
 * the controller's canStart flag is set. It then adds to actual_score each frame while the plane
 * is airborne, non-kinematic and not landed. It also exposes in_range, score_mod_dist and inverted
 * for the controller's labels.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class RoadRunnerSensor:MonoBehaviour{

	public Transform sensor_pos;

	public float sensor_range;
	public LayerMask sensor_mask=13;
	
	RaycastHit hit;

	public float score_mod_dist=0;
	public float score_mod=0;

	public float score_per_sec=100;

	public float actual_score=0;

	public InputController inputController;
	public PlaneController planeController;
	
	public RoadRunnerController roadRunnerController;
	
	bool started=false;

	public bool inverted=false;
	public bool in_range=false;

	public virtual void Start () {
	}
	
	public virtual IEnumerator Setup(PlaneController planeC, float score_ps, LayerMask ray_m, RoadRunnerController rC, float mD){
		score_per_sec=score_ps;
		roadRunnerController=rC;
		sensor_range=mD;
		planeController=planeC;
		sensor_mask=ray_m;
		sensor_pos=gameObject.transform;
		inputController=(InputController)FindObjectOfType(typeof(InputController));
		while (!roadRunnerController.canStart) yield return null;
		started=true;
	}

	
	
	// Update is called once per frame:
	public virtual void Update () {
		// Any grounded, landed or kinematic state clears in_range, so no points are gained on the
		// runway.
		if (started && !planeController.grounded && !planeController.this_rigidbody.isKinematic && !planeController.landed){
			//Check distance from terrain layer:
			
			if (Physics.Raycast (sensor_pos.position, sensor_pos.TransformDirection (0, -1, 0), out hit, sensor_range,sensor_mask)
					|| Physics.Raycast (sensor_pos.position, sensor_pos.TransformDirection (0, 1, 0), out hit, sensor_range,sensor_mask)){
					
					in_range=true;
					
					// Closer hits score more. With a range of 20, a hit at 5 gives 1 - 5/20 =
					// 0.75, and a hit at the full range gives 0.
					score_mod_dist=1-(hit.distance/sensor_range);
					
					// Base rate plus current speed, doubled at full thrust if thrust_input reaches
					// 1, then scaled by closeness.
					score_mod= (score_per_sec+planeController.actual_speed)*(1+inputController.thrust_input)*score_mod_dist;
				
					// A roll angle between 120 and 240 degrees counts as inverted and earns 1.5
					// times the points.
					if (transform.localEulerAngles.z >120 && transform.localEulerAngles.z <240){
						score_mod*=1.5f;
						inverted=true;
					}else{
						inverted=false;
					}
					actual_score+=score_mod*Time.deltaTime;
				
				}else{
					in_range=false;
				}
		}else{
			in_range=false;
		}
	}
}
