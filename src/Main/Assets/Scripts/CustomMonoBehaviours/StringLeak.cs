/*
 * Runs leak phases on a timer. Each phase lasts leak_length seconds, and a new one starts once
 * waitTime seconds have passed since the last start. During a phase, the mesh swaps based on the
 * collider's tag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StringLeak : MonoBehaviour {
	public string tagText;
	public int waitTime;
	public GUIText text_display =  null;
	public float leak_length;
	private float next_leak = 0.0f;
	private bool leaking = false;
	public Collider someCollider=null;
	public MeshFilter meshFilter=null;
	public Mesh[] meshes;	

	public void Start(){
		StartCoroutine(StartLeak());
	}
	// Update is called once per frame 


	public void Update () 
	{ 

		if(Time.time > next_leak)
		{ 
			StartCoroutine(StartLeak()); 
		} 

		if(leaking) Leak();

	} 

	

	public virtual IEnumerator StartLeak()
	{
		// This is set before the wait, so Update stops restarting the coroutine every frame while
		// the phase runs.
		next_leak = Time.time + waitTime; 
		leaking = true; 
		text_display.text = "NOW LEAKING"; 
		yield return new WaitForSeconds(leak_length); 
		text_display.text = "NOW STOPPING THE LEAK"; 
		leaking = false; 
	}

	public virtual void Leak(){
		// A tag equal to tagText shows meshes[0], and any other tag shows meshes[1], so meshes
		// needs two entries.
		if(someCollider.gameObject.tag==tagText){
			meshFilter.mesh = meshes[0];
			DoNothing();
		}
		else meshFilter.mesh = meshes[1];
	}
	public virtual void DoNothing(){
		
	}

}
