/*
 * While MainFire is held, spawns a bullet at this transform and pushes it forward by shotSpeed, at
 * most once per fire_rate seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BulletShooterDebug : MonoBehaviour {
	public GameObject actual_bullet;
	public GameObject bullet_prefab;
	public float shotSpeed;  
	public float fire_rate;
	 private bool fire_check = false;
	
	public void Update(){
		if(Input.GetButton("MainFire")) StartCoroutine(Fire());
		
	}
	public virtual IEnumerator Fire(){
		// Update starts a new coroutine every frame the button is held. This flag makes the extra
		// ones return at once until the wait ends.
		if(!fire_check){
			fire_check=true;
			actual_bullet = (GameObject) Instantiate(bullet_prefab,transform.position,transform.rotation);
			actual_bullet.rigidbody.AddRelativeForce(0,0,shotSpeed);
			yield return new WaitForSeconds(fire_rate);
			fire_check=false;
		}

		
	}
}
