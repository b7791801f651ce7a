/*
 * Serializable snapshot of an object's pose, control inputs and a text message.
 */
using UnityEngine;
[System.Serializable]
public class MultiplayerObjectData
{
	public Vector3 position=new Vector3(0,0,0);
	public Quaternion rotation;
	
	public float thrustInput,rollInput,pitchInput,turnInput,input1,input2;
	
	public string special_message;
}
