/*
 * Each frame, moves this object along its local y by the vertical input axis.
 */
using UnityEngine;

[System.Serializable]
public class Test_trgt : MonoBehaviour {
	public void Update(){
		transform.Translate(0,Input.GetAxis("Vertical"),0);
	}
}
