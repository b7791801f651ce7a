/*
 * Models one fire: ActivateFire turns all its emitters on, and each WaterHit subtracts from
 * resistance, reporting this fire's id to the game mode found by tag in Start.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MyFIreController : MonoBehaviour
{
	public ParticleEmitter[] emitters;

	public int resistance;

	public int id;

	public int connected_audio;

	public Firefighter_gameMode gameController;

	private int i;

	public virtual void Start()
	{
		gameController = (Firefighter_gameMode)GameObject.FindWithTag("FirefighterController").GetComponent(typeof(Firefighter_gameMode));
	}

	public virtual void ActivateFire()
	{
		i = 0;
		for (; i < Extensions.get_length(emitters); i++)
		{
			emitters[i].emit = true;
		}
	}

	public virtual void SetId(int id_)
	{
		id = id_;
	}

	public virtual void WaterHit(int water)
	{
		resistance -= water;
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("[FIRE CONTROLLER] WaterHit()    resistance = ", resistance));
		// Reports only on the hit that crosses zero: with resistance 5, water 3 leaves 2; the next
		// 3 gives -1, reports and stops emitting; later hits are skipped.
		if (resistance <= 0 && resistance + water > 0)
		{
			gameController.FireOff(id);
			UnityEngine.Debug.Log("[FIRE CONTROLLER] FIRE OFF");
			i = 0;
			for (; i < Extensions.get_length(emitters); i++)
			{
				emitters[i].emit = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
