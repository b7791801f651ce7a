/*
 * A target that loses resistance on each hit. On reaching zero or below it adds its score once and
 * gains a light rigidbody, which is pushed against the hit normal at the hit point and spun.
 */
using UnityEngine;

public class Target_obj : MonoBehaviour {
	
	public CombatModeController targetController;
	
	public bool isImportant;
	
	public int resistance;
	public int score;
	
	public bool dead;
	
	void Start () {
		
	}
	
	void OnEnable() {
		if(!targetController){
			targetController = (CombatModeController)FindObjectOfType(typeof(CombatModeController));
		}
		
		
		
	}
	
	void Hit(Damage dmg_info) {
		
		if(!dead){
		
			resistance = (int)(resistance - dmg_info.damage);
			
			if(resistance <= 0){
				
				dead = true;
				
				
				targetController.AddScore(isImportant, score);
				
				gameObject.AddComponent(typeof(Rigidbody));
				gameObject.rigidbody.mass = 0.2F;
				
				gameObject.rigidbody.AddForceAtPosition(-dmg_info.hit_normal * 80, dmg_info.hit_point);
				gameObject.rigidbody.AddTorque(80, 60, 80);
				
			}
		} else {
			
			// Later hits push the body again only if it still has a rigidbody.
			if(gameObject.rigidbody){
				gameObject.rigidbody.mass = 0.2F;
				gameObject.rigidbody.AddForceAtPosition(-dmg_info.hit_normal * 80, dmg_info.hit_point);
				
				gameObject.rigidbody.AddTorque(80, 60, 80);
			}
		}
		
	}
	
	
	
}
