/*
 * Reports a VTOL landing to the scene's VTOLModeController when a plane stays in this trigger with
 * a speed below 3.
 */
using UnityEngine;

[System.Serializable]
public class VTOLLandingArea : MonoBehaviour
{
	public VTOLModeController modeController;
	public PlaneController actualPlaneController;
	public bool landingRegistered;
	
	public virtual void  Start ()
	{
		modeController = (VTOLModeController)FindObjectOfType(typeof(VTOLModeController));
	}
	
	/// <summary>
	/// Clearing the flag here lets the same area register a new landing each time it is re-enabled.
	/// </summary>
	public virtual void  OnEnable ()
	{
		landingRegistered = false;
	}
	
	public virtual void  OnTriggerStay ( Collider other  )
	{
		if(!modeController)
			return;
		
		if(landingRegistered) return;
		
		// Looks up the PlaneController on the colliding object's parent and keeps the first one
		// found.
		if(!actualPlaneController && other.gameObject.transform.parent)
			actualPlaneController = (PlaneController)other.gameObject.transform.parent.GetComponent(typeof(PlaneController));
		
		if(actualPlaneController)
			if(actualPlaneController.rigidbody.velocity.magnitude < 3)
			{
				if(!landingRegistered)
				{
					landingRegistered = true;
					modeController.VtolLanded();
				}
			}
	}
	
	public virtual void  OnDisable ()
	{
	}
	
	public virtual void  Main ()
	{
	}
}
