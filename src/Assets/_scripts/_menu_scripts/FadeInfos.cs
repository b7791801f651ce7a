/******************************************
*
*	FadeInfos.cs
*	Fade timing data.
*
*	C# script + class assign
*
*******************************************/
using UnityEngine;

[System.Serializable]
public class  FadeInfos{
	//fade structure
	public int 		fadeStartTime;
	public float 	fadeTime;
}
