/*
 * Trigger volume that moves any PlaneController entering it onto coll_layer. Leaving restores the
 * plane's regular layer, but only once a multiplayer game mode has started; otherwise the plane
 * keeps coll_layer after exit.
 */
using UnityEngine;

[System.Serializable]
public class CombatSafeArea : MonoBehaviour
{
	private PlaneController tmp_pc;
	public int coll_layer;

	public virtual void OnTriggerEnter(Collider other)
	{
		Debug.Log("CombatSafeArea   OnTriggerEnter other =" + other.gameObject.name);
		tmp_pc = (PlaneController)other.gameObject.GetComponent(typeof(PlaneController));
		if (tmp_pc)
		{
			Debug.Log("CombatSafeArea   OnTriggerEnter   tmp_pc !!");
			tmp_pc.SetCollisionLayer(coll_layer);
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if (MultiplayerModeController.multiplayerGameModeStarted)
		{
			tmp_pc = (PlaneController)other.gameObject.GetComponent(typeof(PlaneController));
			Debug.Log("CombatSafeArea   OnTriggerExit ");
			if (tmp_pc)
			{
				Debug.Log("CombatSafeArea   OnTriggerExit   tmp_pc !!");
				tmp_pc.SetRegularLayer();
			}
		}
	}
}
