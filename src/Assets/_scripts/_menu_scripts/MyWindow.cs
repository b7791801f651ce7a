/******************************************
*
*	MyWindow.cs
*	Special strucuture for manipulating gui objects.
*
*	C# script + class assign
*
*******************************************/
using UnityEngine;

[System.Serializable]
public class  MyWindow {
	//window structure
	public int 			id;
	public string  		info;
	public GameObject 	obj;
	public bool 		isSide;
	public float 		start_pos;
	public float 		end_pos;
	public bool 		isActive;
	public float 		fadeSpeed = 1;
	public float 		fadeStartTime;
	public float 		fadeTime;
	public bool 		moving;
	public bool 		check;

	public virtual void  Dispose (){
		obj = null;
	}
}
