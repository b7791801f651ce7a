/*
 * Turns a single-player plane in the scene into a multiplayer plane. It finds the first
 * PlaneController, PlaneSmoother and WeaponController in the scene and adds
 * MultiplayerPlaneController and MultiplayerObj to the PlaneController's object. It then copies
 * weapons, audio, visual, collider and damping settings into the new controller. Finally it
 * detaches that object from its parent, destroys the parent and removes the single-player
 * components, so all copying must finish before the teardown.
 */
using UnityEngine;
[System.Serializable]
public class MultiplayerPlaneSetupController : MonoBehaviour
{
	public float pos_damping,rot_damping;
	public int remote_player_layer;
	public int remote_player_life;
	public GameObject remote_rigid_bullet;
		
	public void SetupMultiplayerPlane (){
		// Each FindObjectOfType returns the first active instance of its type, so the setup
		// expects one plane of each kind to be loaded. If one is missing, its first use throws a
		// NullReferenceException.
		PlaneController plane_controller = (PlaneController)FindObjectOfType(typeof(PlaneController));
		PlaneSmoother plane_smoother= (PlaneSmoother)FindObjectOfType(typeof(PlaneSmoother));
		WeaponController weapons_controller= (WeaponController)FindObjectOfType(typeof(WeaponController));
		
		//change root obj. for smoother script
		plane_smoother.gameObject.transform.parent = plane_controller.gameObject.transform;
		
		// The new components go on the PlaneController's object, which survives the teardown at
		// the end and becomes the multiplayer plane's root.
		MultiplayerPlaneController multiplayer_plane_controller = (MultiplayerPlaneController)plane_controller.gameObject.AddComponent(typeof(MultiplayerPlaneController));
		MultiplayerObj multiplayer_obj= (MultiplayerObj)plane_controller.gameObject.AddComponent(typeof(MultiplayerObj));
		multiplayer_plane_controller.multiplayer_obj=multiplayer_obj.target_info;
		
		multiplayer_plane_controller.weapons=weapons_controller.weapons;
		// The Length check guards the index, and only a first weapon that fires rigid bullets gets
		// its bullet prefab swapped for remote_rigid_bullet.
		if(multiplayer_plane_controller.weapons.Length>0 && multiplayer_plane_controller.weapons[0].isRigid_bullet)
			multiplayer_plane_controller.weapons[0].bullet_disp=remote_rigid_bullet;
		multiplayer_plane_controller.gun_holders=weapons_controller.gun_holders;
		
		// Slot 0 reuses the object's existing AudioSource, and slot 1 is a new one added here.
		multiplayer_plane_controller.audio_sources=new AudioSource[2];
		multiplayer_plane_controller.audio_sources[0]=multiplayer_plane_controller.gameObject.audio;
		multiplayer_plane_controller.audio_sources[1]= (AudioSource)multiplayer_plane_controller.gameObject.AddComponent(typeof(AudioSource));
		multiplayer_plane_controller.engine_audio_max_pitch=plane_controller.audio_max_pitch;
		multiplayer_plane_controller.engine_audio_max_vol=plane_controller.audio_max_vol;
		
		multiplayer_plane_controller.plane=plane_smoother.plane;
		multiplayer_plane_controller.shadow_raycast_mask=plane_smoother.shadow_raycast_mask;
		multiplayer_plane_controller.shadowTop=plane_smoother.shadowTop;
		multiplayer_plane_controller.shadowDown=plane_smoother.shadowDown;
		multiplayer_plane_controller.isJetPlane=plane_smoother.isJetPlane;
		multiplayer_plane_controller.jetEngine=plane_smoother.jetEngine;
		multiplayer_plane_controller.trail_renderers=plane_smoother.trail_renderers;
		multiplayer_plane_controller.explosionController=plane_smoother.explosionController;
		multiplayer_plane_controller.bottom_sensor=plane_smoother.bottom_sensor;
		multiplayer_plane_controller.v_type=plane_smoother.v_type;
		
		multiplayer_plane_controller.colliders=plane_controller.colliders;
		// colliders is the same array object as plane_controller.colliders, so this also writes
		// index 0 of that array, and the array must not be empty.
		multiplayer_plane_controller.colliders[0]=plane_controller.main_coll;
		multiplayer_plane_controller.parts_resistance=plane_controller.parts_resistance;
		
		// Weapons and gun holders were already copied by reference above, so removing
		// WeaponController from the smoother's object here does not lose them.
		DestroyImmediate(plane_smoother.GetComponent(typeof(WeaponController)),false);
		
		multiplayer_plane_controller.main_coll=plane_controller.main_coll;
		multiplayer_plane_controller.wing_coll_left=plane_controller.wing_coll_left;
		multiplayer_plane_controller.wing_coll_right=plane_controller.wing_coll_right;
		multiplayer_plane_controller.tail_coll=plane_controller.tail_coll;
		
		
		multiplayer_plane_controller.damping=pos_damping;
		multiplayer_plane_controller.rotationDamping=rot_damping;
		
		// For example, an object named "Plane" becomes "Plane_Multiplayer".
		multiplayer_plane_controller.gameObject.name=plane_smoother.gameObject.name+"_Multiplayer";
		
		// The plane controller's object must have a parent here. Detaching it before
		// DestroyImmediate keeps it, and the smoother object now under it, from being destroyed
		// along with that parent.
		GameObject parentObj = multiplayer_plane_controller.gameObject.transform.parent.gameObject;
		multiplayer_plane_controller.gameObject.transform.parent = null;
		DestroyImmediate(parentObj,false);
		// The smoother's collider, the smoother and the plane controller components are removed at
		// once, within this call, after everything needed has been copied.
		DestroyImmediate( plane_smoother.gameObject.collider,false);
		DestroyImmediate(plane_smoother,false);
		DestroyImmediate(plane_controller,false);
    }
	
		
	public void Main (){}
}
