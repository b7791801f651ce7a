/*
 * On Start, sets the playback speed of each named animation state on this object's Animation
 * component from the inspector list.
 */
using UnityEngine;

[System.Serializable]
public class AnimationStateInfo{
	public string name;
	public float speed;
}

[System.Serializable]
public class AnimationController : MonoBehaviour {
	public AnimationStateInfo [] anim_state_infos;
	public Animation this_animation;
	private int i;
	
	public virtual void Start(){
		this_animation = animation;
		SetupAnim();
	}
	public virtual void SetupAnim(){
		i=0;
		for(; i< anim_state_infos.Length;i++){
			this_animation[anim_state_infos[i].name].speed  = anim_state_infos[i].speed;
		}
	}
}
