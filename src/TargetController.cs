/*
 * Runs a breakable target. On start and enable it hides the debris parts and the destroyed mesh,
 * and HitCenter adds up damage. Once damage exceeds max_damage, the intact mesh is swapped for
 * flying debris. A destroyed target either reports its id to its group root, or, if it stands
 * alone, sets the music mood and moves the controller on to the next target.
 */
using UnityEngine;
using System.Collections;

public class TargetController : MonoBehaviour {
	
	public int id;
	
	public bool is_group_member;
	public GameObject group_root;
	
	public CombatModeController_plane combatModeController;
	
	public bool has_music_mood;
	public int music_mood;
	
	public GameObject[] parts;
	
	public GameObject simple_mesh;
	public GameObject destroyed_mesh;
	
	public bool debug;
	
	public int max_damage;
	public bool destroyed;
	public int damage;
	
	public int time_to_add;
	public int score;
	
	private int i;
	
	IEnumerator Start() {
		combatModeController = (CombatModeController_plane)FindObjectOfType(typeof(CombatModeController_plane));
		
		destroyed_mesh.active = false;
		
        for (i = 0; i < parts.Length; i++) {
            parts[i].active = false;
        }
		
		if(debug){
			yield return new WaitForSeconds(2);
			
			MyDestroy();
		}
	}
	
	
	void OnEnable() {
		destroyed_mesh.active = false;
		
        for (i = 0; i < parts.Length; i++) {
            parts[i].active = false;
        }
	}
	
	public void HitCenter(int score, int player_id, float damage_) {
		
		// Damage is stored as an int, so each sum is truncated: 3 + 0.6 gives 3.
		damage=(int) (damage + damage_);
		
		
		combatModeController.AddScore(score, player_id);
		
		 if (Debug.isDebugBuild){Debug.Log("Damage : " + damage_);}
			
		// The check is strictly greater, so with max_damage 10 a total of exactly 10 leaves the
		// target standing.
		if (damage > max_damage) {
			MyDestroy();
		}
	}
	
	void MyDestroy() {
		
		// destroyed stops the target from reporting or scoring twice when hits keep arriving after
		// destruction.
		if(!destroyed){
			
			destroyed = true;
			
			
			simple_mesh.active = false;
			
			
			
	        for (i = 0; i < parts.Length; i++) {
	            parts[i].active = true;
				parts[i].AddComponent(typeof(Rigidbody));
			   	parts[i].rigidbody.mass = 0.5F;
				parts[i].rigidbody.AddRelativeForce(0, 80, -400);
				parts[i].rigidbody.AddRelativeTorque(50, 30, 60);
				

				parts[i].collider.isTrigger = true;
			   
	        }
			
			
			destroyed_mesh.active = true;
			destroyed_mesh.collider.isTrigger = true;
			
			
			if(is_group_member){
				group_root.SendMessage("TargetDestroyed", id, SendMessageOptions.DontRequireReceiver);
			} else {
				
				if(has_music_mood){
					StartCoroutine(combatModeController.musicController.ChangeMood(music_mood, 10));
				}
			
				
				combatModeController.NextTarget(time_to_add, score);
			}
			
			
			//delete rigidbodies
			StartCoroutine(DisablePieces());
			
		}
		
	}
	
	IEnumerator DisablePieces() {
		
		yield return new WaitForSeconds(5);
		
		for(i = 0; i < parts.Length; i++){
			
			parts[i].active = true;
			Destroy(parts[i].rigidbody);
			
		}
	}
	
	
}
