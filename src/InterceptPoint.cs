using UnityEngine;

public class InterceptPoint : MonoBehaviour {
	/// <summary>
	/// Returns the point to aim at so a shot fired at shotSpeed meets a target moving in a straight
	/// line; with t = 0 this is the target's current position.
	/// </summary>
	public static Vector3 FirstOrderIntercept(
		Vector3 shooterPosition,
		Vector3 shooterVelocity,
		float shotSpeed,
		Vector3 targetPosition,
		Vector3 targetVelocity
	) {
		Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity;
		float t = FirstOrderInterceptTime(
			shotSpeed,
			targetPosition - shooterPosition,
			targetRelativeVelocity
		);
		return targetPosition + t*(targetRelativeVelocity);
	}
	
	public static float FirstOrderInterceptTime(
		float shotSpeed,
		Vector3 targetRelativePosition,
		Vector3 targetRelativeVelocity
	) {
		float velocitySquared = targetRelativeVelocity.sqrMagnitude;
		// A relative speed under about 0.03 counts as stationary, so aim at the current position.
		if(velocitySquared < 0.001f)
			return 0f;
	
		float a = velocitySquared - shotSpeed*shotSpeed;
		
		//handle similar velocities
		if (Mathf.Abs(a) < 0.001f) {
			// With a near zero the quadratic reduces to b·t + c = 0, so t = -c/b.
			float t = -targetRelativePosition.sqrMagnitude/(
				2f*Vector3.Dot(
					targetRelativeVelocity,
					targetRelativePosition
				)
			);
			return Mathf.Max(t, 0f); //don't shoot back in time
		}
		
		float b = 2f*Vector3.Dot(targetRelativeVelocity, targetRelativePosition);
		float c = targetRelativePosition.sqrMagnitude;
		// Solves |P + V·t| = shotSpeed·t. Example: P=(10,0,0), V=(0,1,0), shotSpeed 2 gives a=-3,
		// b=0, c=100 and t=±5.77, so 5.77 is returned.
		float determinant = b*b - 4f*a*c;
		
		if (determinant > 0f) { //determinant > 0; two intercept paths (most common)
			float t1 = (-b + Mathf.Sqrt(determinant))/(2f*a);
			float t2 = (-b - Mathf.Sqrt(determinant))/(2f*a);
			if (t1 > 0f) {
				if (t2 > 0f)
					return Mathf.Min(t1, t2); //both are positive
				else
					return t1; //only t1 is positive
			} else
				return Mathf.Max(t2, 0f); //don't shoot back in time
		} else if (determinant < 0f) //determinant < 0; no intercept path
			return 0f;
		else //determinant = 0; one intercept path, pretty much never happens
			return Mathf.Max(-b/(2f*a), 0f); //don't shoot back in time
	}
}
