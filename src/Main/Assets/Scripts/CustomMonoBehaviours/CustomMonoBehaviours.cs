/*
 * Editor and physics helpers for Unity scenes. They can switch every mesh collider on or off, give
 * objects matching collision meshes, and drive a test rigidbody from input. Other helpers clamp or
 * scale rotations, and store rigidbody and wheel collider settings to apply later. Most types
 * stand alone; `CollReplacerTool.ReplaceColliders` is the one method that calls another here,
 * using `LookForColl` to find each mesh.
 */
using UnityEngine;

[System.Serializable]
public class EditorOps : MonoBehaviour {
	public static void HandleMeshAllColliders(bool status){
		// Finds every active `MeshCollider` in the loaded scenes and sets its enabled flag.
		foreach(MeshCollider obj in GameObject.FindObjectsOfType(typeof(MeshCollider))){
			obj.enabled = status;
		}
	}
	
}

[System.Serializable]
public class CollReplacerTool : MonoBehaviour {
	public Mesh[] wMeshes;
	public string regularObjSuffix=@"_C";
	public string replaceMeshEndSuffix=@"_Coll";
	/// <summary>
	/// For each mesh filter whose shared mesh name ends with `regularObjSuffix`, strips that suffix
	/// from the object's name and looks up a collision mesh. For example, object "Rock_C" becomes
	/// "Rock", which can match "Rock_Coll". An existing `MeshCollider` is reused, otherwise one is
	/// added.
	/// </summary>
	public void ReplaceColliders(){
		MeshFilter[] filters = GameObject.FindObjectsOfType(typeof(MeshFilter)) as MeshFilter[];
		for(int i=0;i<filters.Length;i++){
			Mesh actual = filters[i].sharedMesh;
			string actualObjName = filters[i].name;
			if(actual && actual.name.EndsWith(regularObjSuffix)){
				// `Replace` removes every occurrence of the suffix, not only the last one.
				actualObjName = actualObjName.Replace(regularObjSuffix,"");
				Mesh wMesh = LookForColl(actualObjName);
				if(wMesh){
					MeshCollider actColl = filters[i].gameObject.GetComponent(typeof(MeshCollider)) as MeshCollider;
					if(!actColl)actColl = filters[i].gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
					if(actColl) actColl.mesh = wMesh;
				}
			}
		}
	}
	/// <summary>
	/// Returns the first mesh in `wMeshes` whose name both contains `nm` and ends with
	/// `replaceMeshEndSuffix`. Returns null when none matches or the array is null.
	/// </summary>
	public Mesh LookForColl(string nm){
		if(wMeshes==null)return null;
		else{
			for(int i=0;i<wMeshes.Length;i++){
				if(wMeshes[i].name.Contains(nm) && wMeshes[i].name.EndsWith(replaceMeshEndSuffix)) return wMeshes[i];
			}	
		}
		return null;
	}
}
[System.Serializable]
public class DebugTarget : MonoBehaviour {
	public Vector3 forces;
	/// <summary>
	/// Runs every frame. The forward push is `forces.z` scaled by the Vertical axis, while
	/// `forces.y` is applied upward unscaled. The turn is `forces.x` scaled by the Horizontal axis.
	/// A `Rigidbody` must be on the same object.
	/// </summary>
	public void Update(){
		this.rigidbody.AddRelativeForce(0f,forces.y,forces.z*Input.GetAxis("Vertical"));
		this.rigidbody.AddRelativeTorque(0f,forces.x*Input.GetAxis("Horizontal"),0f);
	}
}

public static class FQuaternion 
{ 
    /// <summary>
    /// Works on Euler angles in 0–360: values below 180 are read as positive and values of 180 or
    /// more as negative (360 minus angle). With `maxRot` 30 and `minRot` -20, 45 becomes 30 and 300
    /// (that is, -60) becomes 340 (-20). Axes at exactly 0 are left untouched.
    /// </summary>
    public static Quaternion Clamp(Quaternion aRotation, float minRot, float maxRot)
    {
        Vector3 adjusted = aRotation.eulerAngles;
        float minAdjust = Mathf.Abs(minRot);
 
        if (adjusted.x != 0)
        {
            if (adjusted.x < 180 && adjusted.x > maxRot)
                adjusted.x = maxRot;
     
            else if (adjusted.x >= 180 && (360-adjusted.x) > minAdjust)
                adjusted.x = 360+minRot;
        }
 
        if (adjusted.y != 0)
        {
            if (adjusted.y < 180 && adjusted.y > maxRot)
                adjusted.y = maxRot;
     
            else if (adjusted.y >= 180 && (360-adjusted.y) > minAdjust)
                adjusted.y = 360+minRot;
        }
 
        if (adjusted.z != 0)
        {
            if (adjusted.z < 180 && adjusted.z > maxRot)
                adjusted.z = maxRot;
     
            else if (adjusted.z >= 180 && (360-adjusted.z) > minAdjust)
                adjusted.z = 360+minRot;
        }
 
        aRotation.eulerAngles = adjusted;
        return aRotation;
    }
    
    /// <summary>
    /// Same clamping as the single-range overload, with a separate range per axis. Each `Vector2`
    /// holds the negative limit in x and the positive limit in y.
    /// </summary>
    public static Quaternion Clamp(Quaternion aRotation, Vector2 xLimits, Vector2 yLimits, Vector2 zLimits)
    {
        Vector3 adjusted = aRotation.eulerAngles;
        float minAdjustX = Mathf.Abs(xLimits.x);
        float minAdjustY = Mathf.Abs(yLimits.x);
        float minAdjustZ = Mathf.Abs(zLimits.x);
        
        if (adjusted.x != 0)
        {
            if (adjusted.x < 180 && adjusted.x > xLimits.y)
                adjusted.x = xLimits.y;
     
            else if (adjusted.x >= 180 && (360-adjusted.x) > minAdjustX)
                adjusted.x = 360+xLimits.x;
        }
 
        if (adjusted.y != 0)
        {
            if (adjusted.y < 180 && adjusted.y > yLimits.y)
                adjusted.y = yLimits.y;
     
            else if (adjusted.y >= 180 && (360-adjusted.y) > minAdjustY)
                adjusted.y = 360+yLimits.x;
        }
 
        if (adjusted.z != 0)
        {
            if (adjusted.z < 180 && adjusted.z > zLimits.y)
                adjusted.z = zLimits.y;
     
            else if (adjusted.z >= 180 && (360-adjusted.z) > minAdjustZ)
                adjusted.z = 360+zLimits.x;
        }
 
        aRotation.eulerAngles = adjusted;
        return aRotation;
    }
    
    /// <summary>
    /// Scales the rotation angle about the same axis. For example, 90° times 0.5 gives 45°, and a
    /// value of 2 doubles it.
    /// </summary>
    public static Quaternion Multiply(Quaternion aRotation, float value){
    	float ang=0;
    	Vector3 axis=Vector3.zero;
    	aRotation.ToAngleAxis(out ang,out axis);
    	ang*=value;
    	return Quaternion.AngleAxis(ang,axis);
    }
}
[System.Serializable]
public class GeneralRigidbodyInfo{
	
	public float mass;
	public float drag =0;
	public float angularDrag;
	public bool useGravity;
	public bool isKinematic = false;
	public CustomRigidbodyForceType addForce;
	public Vector3 forceToAdd;
	public float explosionForce;
	public Vector3 forcePositionOffset = Vector3.zero;
	public float explosionRadius;
	public float heightMod;
	/// <summary>
	/// Copies the stored physics settings onto `r`, then applies at most one force as chosen by
	/// `addForce`. The explosion is centred at the body's position plus `forcePositionOffset`.
	/// </summary>
	public virtual void ApplyInfo(Rigidbody r){
		r.mass = mass;
		r.drag = drag;
		r.angularDrag = angularDrag;
		r.useGravity= useGravity;
		r.isKinematic = isKinematic;
		if(addForce!=CustomRigidbodyForceType.None){
			switch(addForce){
				case CustomRigidbodyForceType.AddForce:
					r.AddForce(forceToAdd);
				break;
				case CustomRigidbodyForceType.AddRelativeForce:
					r.AddRelativeForce(forceToAdd);
				break;
				case CustomRigidbodyForceType.AddExplosionForce:
					r.AddExplosionForce(explosionForce ,r.transform.position+forcePositionOffset,explosionRadius,heightMod);
				break;
			}
		}

	}
	/// <summary>
	/// Same as the other overload, except that an explosion uses `force` instead of
	/// `explosionForce`. The other force types ignore `force`.
	/// </summary>
	public virtual void ApplyInfo(Rigidbody r,float force){
		r.mass = mass;
		r.drag = drag;
		r.angularDrag = angularDrag;
		r.useGravity= useGravity;
		r.isKinematic = isKinematic;
		if(addForce!=CustomRigidbodyForceType.None){
			switch(addForce){
				case CustomRigidbodyForceType.AddForce:
					r.AddForce(forceToAdd);
				break;
				case CustomRigidbodyForceType.AddRelativeForce:
					r.AddRelativeForce(forceToAdd);
				break;
				case CustomRigidbodyForceType.AddExplosionForce:
					r.AddExplosionForce(force ,r.transform.position+forcePositionOffset,explosionRadius,heightMod);
				break;
			}
		}
	}
	
}

[System.Serializable]
public class WheelColliderInfo{
	public GameObject mainObj;
	public Transform root_obj;
	public Vector3 position;
	public Vector3 localPosition;
	public Quaternion rotation;
	public Quaternion localRotation;
	public float mass;
	public float radius;
	public float suspensionDistance;
	public Vector3 center;
	public JointSpring suspensionSpring;
	public WheelFrictionCurve forwardFriction;
	public WheelFrictionCurve sidewaysFriction;
	/// <summary>
	/// Captures the wheel's parent, transform and collider settings at construction time.
	/// </summary>
	public WheelColliderInfo(WheelCollider realW){
		mainObj = realW.gameObject;
		root_obj = realW.gameObject.transform.parent;
		position = realW.gameObject.transform.position;
		localPosition = realW.gameObject.transform.localPosition;
		rotation = realW.gameObject.transform.rotation;
		localRotation = realW.gameObject.transform.localRotation;
		mass=realW.mass;
		radius = realW.radius;
		suspensionDistance = realW.suspensionDistance;
		center=realW.center;
		suspensionSpring = realW.suspensionSpring;
		forwardFriction = realW.forwardFriction;
		sidewaysFriction = realW.sidewaysFriction;
	}
	/// <summary>
	/// Reparents first so that the stored local position and rotation are applied relative to the
	/// captured parent.
	/// </summary>
	public virtual void SetWheelCollider(WheelCollider realW){
		realW.gameObject.transform.parent = root_obj;
		realW.gameObject.transform.localPosition = localPosition;
		realW.gameObject.transform.localRotation = localRotation;
		realW.mass=mass;
		realW.radius = radius;
		realW.suspensionDistance = suspensionDistance;
		realW.center=center;
		realW.suspensionSpring = suspensionSpring;
		realW.forwardFriction =forwardFriction;
		realW.sidewaysFriction = sidewaysFriction;
	}
}
