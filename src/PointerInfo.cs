/*
 * Shows only the pointer at the given index and hides the rest, starting with index zero.
 */
using UnityEngine;

public class PointerInfo : MonoBehaviour {

	public GameObject[] pointers;
	private int i;
	
	void Start () {
		ActivatePointer(0);
		
	}
	
	public void ActivatePointer(int pt) {
		
		for(i = 0; i < pointers.Length; i++){
			
			if(i != pt){
				pointers[i].active = false;
			} else {
				pointers[i].active = true;
			}
			
		}
	}
	
	
}
