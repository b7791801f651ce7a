/*
 * A target whose resistance is worn down by hits. At zero or below it reports its score once, then
 * rotates its local z angle toward flipped_rot frame by frame.
 */
using UnityEngine;
using System.Collections;

public class Target_flipping : MonoBehaviour {
	
	public CombatModeController targetController;
	
	public bool isImportant;
	
	public int resistance;
	public int score;
	
	public bool dead;
	
	public float flipped_rot;
	
	
	
	void Start () {
		
	}
	
	void OnEnable() {
		if(!targetController){
			targetController = (CombatModeController)FindObjectOfType(typeof(CombatModeController));
		}
		
		
		
	}
	
	void Hit(Damage dmg_info) {
		
		// Hits after death are ignored, so the score is added only once.
		if(!dead){
		
			// The result is truncated after subtracting: resistance 5 hit by 2.5 becomes 2.
			resistance = (int)(resistance - dmg_info.damage);
			
			if(resistance <= 0){
				
				dead = true;
				StartCoroutine(Flip());
				
				
			}
			
			
		}
		
	}
	
	IEnumerator Flip() {
		
		dead = true;
		
		targetController.AddScore(isImportant, score);
		
		while(transform.localEulerAngles.z != flipped_rot){
			
			Vector3 angles = transform.localEulerAngles;
			angles.z = Mathf.Lerp(transform.localEulerAngles.z, flipped_rot, Time.time);
			transform.localEulerAngles = angles;
			yield return null;
		}
		
		
	}
	
	
}
