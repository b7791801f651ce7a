/*
 * Tracks which airstrip and runway the vehicle is on and moves the vehicle between that runway's
 * start transforms. SetStartPosition picks an airstrip, primes the LOD controller around it and
 * places the vehicle. Landed swaps in a new runway's positions and adds to the running landing
 * totals, after which ChangeTakeOffPos cycles through those positions. actual_runway_pos is the
 * shared state that MovePlane indexes, so SetStartPosition or Landed must fill it before any move.
 * The ops button is shown on landing and hidden on take-off.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class AirstripMapSetup
{
	public GameObject runway_signs_preMade;
	public Vector3 runway_signs_offset;
	public GameObject town_sign;
}

[Serializable]
public class AirstripManager : MonoBehaviour
{
	public LandingStrip[] airstrips;
	public int starting_airstrip;
	public RunwayInfo actual_runway;
	/// <summary>
	/// Start transforms of the current runway. Landed and SetStartPosition replace the whole array,
	/// and MovePlane indexes it.
	/// </summary>
	public Transform[] actual_runway_pos;
	public float total_landing_score;
	public float total_landing_counter;
	public SceneController_game sceneController;
	public GameObject vehicleRoot;
	/// <summary>
	/// Index into actual_runway_pos. It starts at 1 and TakeOff resets it to 1, so the first
	/// ChangeTakeOffPos moves to index 2.
	/// </summary>
	public int actual_take_off_pos;
	public GameObject ops_button;
	public bool canChange;
	public GameObject gameModeObj;
	public AirstripMapSetup airstripMapSetup;
	private int i;

	public AirstripManager()
	{
		actual_take_off_pos = 1;
	}

	public virtual void Awake()
	{
		if (!sceneController)
		{
			sceneController = (SceneController_game)global::UnityEngine.Object.FindObjectOfType(typeof(SceneController_game));
		}
	}

	public virtual void Start()
	{
		Setup();
		return;
	}

	public virtual void Setup()
	{
		if (!ops_button)
		{
			ops_button = GameObject.Find("Land_op_button");
		}
		// Numbers each strip by its array slot, so strip ids match the indices used by
		// GetStartPosition and SetStartPosition.
		for (i = 0; i < airstrips.Length; i++)
		{
			airstrips[i].id = i;
		}
		return;
	}

	public virtual void ChangeTakeOffPos()
	{
		actual_take_off_pos++;
		// Wraps to the first position: with 3 positions, index 2 becomes 3, which resets to 0.
		if (actual_take_off_pos >= actual_runway_pos.Length)
		{
			actual_take_off_pos = 0;
		}
		MovePlane(actual_take_off_pos);
	}

	public virtual void MovePlane(int id)
	{
		if (id < actual_runway_pos.Length && vehicleRoot)
		{
			// The body is kinematic during the teleport so physics does not act on the jump. Both
			// velocities are zeroed afterward so the vehicle starts at rest.
			vehicleRoot.GetComponent<Rigidbody>().isKinematic = true;
			vehicleRoot.transform.position = actual_runway_pos[id].position;
			vehicleRoot.transform.rotation = actual_runway_pos[id].rotation;
			vehicleRoot.GetComponent<Rigidbody>().isKinematic = false;
			vehicleRoot.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			vehicleRoot.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
		}
		else
		{
			Debug.Log("AirstripManager    >>>>> MOVE PLANE <<<<<< ERROR    wrong position id or no vehicleRoot ");
		}
	}

	public virtual void Landed(RunwayInfo runway, Transform[] pos, int id)
	{
		actual_runway = runway;
		actual_runway_pos = new Transform[pos.Length];
		actual_runway_pos = pos;
		total_landing_counter += runway.landing_counter;
		total_landing_score += runway.score;
		if (gameModeObj)
		{
			gameModeObj.SendMessage("Landed", id, SendMessageOptions.DontRequireReceiver);
		}
		ops_button.SetActiveRecursively(true);
	}

	public virtual void TakeOff()
	{
		ops_button.SetActiveRecursively(false);
		actual_take_off_pos = 1;
	}

	public virtual Transform GetStartPosition(int airS, int pos)
	{
		Transform pos_ = airstrips[airS].start_pos[pos];
		if (sceneController.lodController)
		{
			sceneController.lodController.started = true;
			sceneController.lodController.FindCloseLodAreas(airstrips[airS].lod_area);
			Debug.Log("AirstripManager    >>>>> sceneController.lodController.FindCloseLodAreas(" + airstrips[airS].lod_area + ");<<<<<<");
		}
		return pos_;
	}

	public virtual void SetStartPosition(int airS, int pos, GameObject vehicle, bool canChange_)
	{
		Debug.Log("AirstripManager    >>>>> SetStartPosition() <<<<<<");
		canChange = canChange_;
		// Clears airstrip 0's landed flag whenever another strip index is passed. This check runs
		// before an out-of-range index falls back to 0 below.
		if (airS != 0)
		{
			airstrips[0].landed = false;
		}
		if (!ops_button)
		{
			ops_button = GameObject.Find("Land_op_button");
		}
		if (canChange)
		{
			ops_button.SetActiveRecursively(true);
		}
		// Any out-of-range airstrip index falls back to strip 0.
		if (airS >= airstrips.Length)
		{
			airS = 0;
		}
		if (sceneController.lodController)
		{
			sceneController.lodController.started = true;
			sceneController.lodController.FindCloseLodAreas(airstrips[airS].lod_area);
			Debug.Log("AirstripManager    >>>>> sceneController.lodController.FindCloseLodAreas(" + airstrips[airS].lod_area + ");<<<<<<");
		}
		vehicleRoot = vehicle;
		actual_runway = airstrips[airS].runway;
		actual_runway_pos = airstrips[airS].start_pos;
		MovePlane(pos);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
