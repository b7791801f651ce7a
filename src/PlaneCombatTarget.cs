/*
 * Holds a plane target's id, life values and group link; on start it hides every object in parts,
 * and its Hit handler does nothing with the damage.
 */
using UnityEngine;

public class PlaneCombatTarget : MonoBehaviour {
	
	public int id;
	
	public bool is_group_member;
	public GameObject group_root;
	
	public CombatModeController_plane combatModeController;
	
	public float actual_life;
	public float max_life;
	
	public GameObject[] parts;
	public GameObject simple_mesh;
	
	public bool destroyed;
	
	private int i;
	
	void Start() {
		Setup();	
	}
	
	void Setup() {
		
        for (i = 0; i < parts.Length; i++) {
            parts[i].active = false;
        }
	}
	
	void Hit(Damage dmg_info){
		
	}
		
	
}
