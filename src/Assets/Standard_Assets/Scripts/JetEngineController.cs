/*
 * Drives a jet's fire and smoke particle emitters from a thrust value. Above engineOff_input both
 * emit at rates scaled by power; otherwise both stop. The fire emitter is optional.
 */
using UnityEngine;

[System.Serializable]
public class JetEngineController   : MonoBehaviour {

public ParticleEmitter fireEmitter;
public ParticleEmitter smokeEmitter;
public float max_emission;
public float min_energy;
public float max_energy;
public float engineOff_input;
public float smokeMaxEmission;

public virtual void  Thrust ( float power   ){
		
		// The test is strict, so a power equal to engineOff_input counts as off.
		if(power>engineOff_input){
			if(!smokeEmitter.emit)
			smokeEmitter.emit = true;
			if(fireEmitter){
				if(!fireEmitter.emit)
				fireEmitter.emit=true;
				// Min and max are set equal, which fixes the rate; for example, max_emission 100
				// at power 0.5 gives 50.
				fireEmitter.minEmission = max_emission * power;
			    fireEmitter.maxEmission=max_emission * power;
			    // Lower power gives a larger local z velocity: power 0.25 sets z to 0.75, and full
			    // power sets it to 0.
			    float shake_z = (1 - power);
				Vector3 emitter_vel = fireEmitter.localVelocity;
				emitter_vel.z = shake_z;
				fireEmitter.localVelocity=emitter_vel;
			}
			
			// Smoke uses half the fire rate, which is 25 in the example above.
			smokeEmitter.minEmission = (max_emission/2) * power;
			smokeEmitter.maxEmission= (max_emission/2) * power;
			float shake_z_sm = (1 - power);
			Vector3 emitter_vel_sm = smokeEmitter.localVelocity;
			emitter_vel_sm.z = shake_z_sm;
			smokeEmitter.localVelocity=emitter_vel_sm;
			 
		}
		else{
			if(fireEmitter)
			fireEmitter.emit = false;
			smokeEmitter.emit = false;
		}
	}

public virtual void  Thrust2 ( float power   ){
		if(power>engineOff_input){
			if(!smokeEmitter.emit)
			smokeEmitter.emit = true;
			if(fireEmitter){
				if(!fireEmitter.emit)
				fireEmitter.emit=true;
				fireEmitter.minEmission = max_emission * power;
			    fireEmitter.maxEmission=max_emission * power;
			    float shake_z = (1 - power);
				Vector3 emitter_vel = fireEmitter.localVelocity;
				emitter_vel.z = shake_z;
				fireEmitter.localVelocity=emitter_vel;
			}
			
			// Unlike Thrust, the smoke rate comes from smokeMaxEmission, and the smoke velocity is
			// left unchanged.
			smokeEmitter.minEmission = smokeMaxEmission * power;
			smokeEmitter.maxEmission= smokeMaxEmission * power;
			 
		}
		else{
			if(fireEmitter)
			fireEmitter.emit = false;
			smokeEmitter.emit = false;
		}
	}

public virtual void  Main (){}
}
