/******************************************
*
*	GuiObj.cs
*	Special strucuture for manipulating gui objects.
*
*	C# script + class assign
*
*******************************************/
using UnityEngine;

[System.Serializable]
public class  GuiObj {
	//GuiStructure

	public GameObject  	obj;

	public string 		info;	
	public Vector3[] 	positions;
	public Vector3[] 	sizes;

	public virtual void  Dispose (){
		obj = null;
	}
}
