/*
 * Tracks which members of a target group are destroyed by setting a flag per id as TargetDestroyed
 * messages arrive. When every flag is set, it changes the music mood if configured, shows tips or
 * a single info string, and moves the controller on to the next target. Otherwise it reports how
 * many targets remain.
 */
using UnityEngine;

public class PlaneCombatTargetGroup : MonoBehaviour {
	
	public bool has_music_mood;
	public int music_mood;
	
	public SimpleInfo[] tips;
	public bool simple_info_only;
	public string simple_info;
	
	public bool[] targets;
	public CombatModeController_plane combatModeController;
	
	public float time_to_add;
	public float score;
	
	int i;
	int cnt;
	
	void Start() {
		combatModeController = (CombatModeController_plane)FindObjectOfType(typeof(CombatModeController_plane));
		
	}
	
	
	void TargetDestroyed(int id) {

		
		// Ids index into targets, so an id at or past its length is only logged.
		if(id < targets.Length){
			targets[id] = true;
			CheckTargets();
	
		} else {
			Debug.Log("PlaneCombatTargetGroup        >>>>>>> ERROR   destroyed a target with wrong id ");	
		}
		
	}
	
	void CheckTargets() {
		cnt = 0;
		for(i = 0; i < targets.Length; i++){
			if(targets[i]){cnt++;}
		}
		
		
		// A repeated report for one id sets the same flag again, so cnt counts distinct destroyed
		// targets.
		if(cnt >= targets.Length){
			//all targets destroyed
			
			if(has_music_mood){
				StartCoroutine(combatModeController.musicController.ChangeMood(music_mood, 0.7F));
			}
			
			
			if(tips!= null && tips.Length >0 && combatModeController && !simple_info_only){
				combatModeController.SetupGeneralInfo(tips);
			}
			
			
			if(simple_info_only && (!string.IsNullOrEmpty(simple_info)  && (simple_info.Length > 0))  ){
				
				combatModeController.DisplaySimpleInfo(simple_info);
			}
			
			combatModeController.NextTarget(time_to_add, (int)score);
		
		} else {
			combatModeController.RamainingTargets(targets.Length - cnt);
		}
	}
}
