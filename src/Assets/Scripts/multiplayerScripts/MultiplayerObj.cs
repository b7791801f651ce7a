/*
 * Unity component pairing a sender flag, smoothing values and a MultiplayerObjectData record,
 * caching its own transform once in Start.
 */
using UnityEngine;
[System.Serializable]
public class MultiplayerObj : MonoBehaviour
{
	public bool isSender;
	public float pos_smoothing;
	public float rot_smoothing;
	public MultiplayerObjectData target_info;
	
	public Transform this_transform;
	
	
	public void Start ()
	{
		this_transform=transform;
	}
	
	public void Update ()
	{
		if(!isSender){
			
		}
	}
	
	public void Main (){}
}
