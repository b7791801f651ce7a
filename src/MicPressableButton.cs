/*
 * Acts as a touch mic toggle: a finger release flashes the pressed mesh for 0.15 real-time
 * seconds, then flips status, swaps the icon and passes the new state to guiController.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MicPressableButton : MonoBehaviour
{
	public bool               ready;
	public MultiplayerGameGui 			 guiController;

	public MeshFilter mesh_;
	public Mesh regular;
	public Mesh pressed;
	
	public MeshFilter icon_mesh;
	public Mesh on_icon;
	public Mesh off_icon;
	
	public bool status;
	
	public void FingerBegin(Touch evt)
	{
		
	}
	
	/// <summary>
	/// Blocks overlapping releases, so a second FingerEnd during the flash does nothing.
	/// </summary>
	private bool check = false;
	private float press_time;
	public IEnumerator FingerEnd(Touch evt)
	{
		if(!check)
		{
			check=true;
			
			press_time = Time.realtimeSinceStartup;
			if (mesh_)
			{
				mesh_.mesh = pressed;
			}
			
			// Real time keeps the flash length unaffected by Time.timeScale.
			while(  Time.realtimeSinceStartup < (press_time + 0.15f) )
		    {
		    	yield return null;
		    }
		    if (mesh_)
		    {
		    	mesh_.mesh = regular;
		    }
			UpdateButton ();
			check=false;
		}
	}
	
	public void UpdateButton ()
	{
		if (status)	status = false; 
		else		status = true;
		
		if (status) icon_mesh.mesh = on_icon;
		else		icon_mesh.mesh = off_icon;
		
		guiController.HandleMic (status);
	}
	
	
}
