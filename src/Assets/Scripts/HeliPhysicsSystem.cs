/*
 * Serializable classes holding tuning values and runtime state for helicopter physics, with
 * defaults set by field initializers and no methods of their own. Marking them Serializable lets
 * Unity save and show their public instance fields when they are fields of a component.
 */
using System;

using UnityEngine;

[Serializable]
public class minMax {

 public bool active;

 public float min;
 public float maxVar;

 public float default_m;
 public float default_norm;
 
}

[Serializable]
public class HeliPhysicsModel1
{
	public float reCenter_str = 2;
	
	public float max_Rotor_Force = 22241.107f;
	
	/// <summary>
	/// Static, so one value is shared by every instance, and Unity does not serialize it, so it is
	/// not shown or saved with the object.
	/// </summary>
	public static float max_Rotor_Velocity  = 7200;
	public float rotor_Velocity = 0;
	public float rotor_Rotation = 0;
	
	public float max_tail_Rotor_Force = 15000;
	
	public float max_Tail_Rotor_Velocity  = 2200;
	public float tail_Rotor_Velocity = 0;
	public float tail_Rotor_Rotation = 0;
	
	public float forward_Rotor_Torque_Multiplier = 0.5f;
	public float sideways_Rotor_Torque_Multiplier = 0.5f;
	
	public float pitchTurnStabylizer = 3.0f;
	public float pitchTurnStabylizer_v = 0.0f;
	
	/// <summary>
	/// These two static flags are likewise shared across all instances and are not serialized.
	/// </summary>
	public static bool main_Rotor_Active = true;
	public static bool tail_Rotor_Active = true;
	
	public float max_rot_angle;

	public float hover_Rotor_Velocity;
	public float hover_Tail_Rotor_Velocity;
	
	//CONTROL OUTPUT FORCES	
	public Vector3 torqueValue = Vector3.zero;
	
    public Vector3 controlTorque = Vector3.zero;

	public bool myRegDrag;
	public bool myDragAng;
	public bool myStabForce;
	
	public Vector3 angDrag = Vector3.zero;
	public Vector3 regDrag = Vector3.zero;
	public Vector3 stabilizingDrag = new Vector3(2,1,0);

    public Vector3 dragDirection;
    public Vector3 dragForces;
	
	public Vector3 stabilizationForces;
}

[Serializable]
public class HeliPhysicsModel2
{
    public float potenzaRotore;
    public float enginePower;
    /// <summary>
    /// Private and not marked SerializeField, so Unity neither shows nor saves it and it keeps its
    /// initializer value of 10.
    /// </summary>
    private float engineForce = 10;
    public Vector3 turningTorques = new Vector3(20000, 50000, 20000);
    public float pitchRecenterTorque = 0.8f;
    public float rollRecenterTorque = 0.8f;
    public Vector3 drag = new Vector3(4, 3, 2);
    public float roll;
    public float pitch;
    public float pitchDampingFactor;
    public float angularDrag = 0.5f;
    public float groundEffectHeight = 20;
}
