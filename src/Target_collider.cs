/*
 * Forwards hits to its TargetController with this collider's points, using player id 0 for plain
 * float damage.
 */
using UnityEngine;

public class Target_collider : MonoBehaviour {
	
	public int points;
	
	public TargetController targetController;
	
	void Hit(Damage dmg_info){
		targetController.HitCenter(points, dmg_info.player_id, dmg_info.damage);
	}
	
	void Hit(float dmg){
		targetController.HitCenter(points, 0, dmg);
	}
}
