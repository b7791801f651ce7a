using System;
using System.Collections;
using UnityEngine;

// The in-app purchases: MainGameSetup hands it the DLC list and calls MyStart(); the menu's
// panels buy through Purchase(dlc index) and read unlockables[i].unlocked; the restore button
// runs RestoreCompletedTransactionsProcedure(). Unlocks are kept in PlayerPrefs under each
// DLC's product id; buying and restoring go through the store (StoreKitBinding).
[Serializable]
public class dlcmanager : MonoBehaviour
{
	public DLC[] unlockables;
	
	// the last purchase did not go through
	public bool failed;
	
	public virtual void MyStart()
	{
		for (int i = 0; i < unlockables.Length; i++)
		{
			unlockables[i].unlocked = PlayerPrefs.GetInt(unlockables[i].product_id) == 1;
		}
	}
	
	public virtual IEnumerator Purchase(int id)
	{
		StoreKitTransaction transaction = StoreKitBinding.purchaseProduct(unlockables[id].product_id);
		failed = transaction.state != StoreKitTransactionState.Purchased;
		if (failed)
		{
			Debug.Log("dlcmanager      Purchase(id = " + id + ") failed: " + transaction.error);
		}
		else
		{
			Unlock(unlockables[id]);
		}
		yield break;
	}
	
	public virtual IEnumerator RestoreCompletedTransactionsProcedure()
	{
		StoreKitTransaction[] restored = StoreKitBinding.restoreCompletedTransactions();
		for (int i = 0; i < restored.Length; i++)
		{
			for (int j = 0; j < unlockables.Length; j++)
			{
				if (unlockables[j].product_id == restored[i].productIdentifier)
				{
					Unlock(unlockables[j]);
				}
			}
		}
		Debug.Log("dlcmanager      RestoreCompletedTransactionsProcedure()  restored : " + restored.Length);
		yield break;
	}
	
	private void Unlock(DLC dlc)
	{
		dlc.unlocked = true;
		PlayerPrefs.SetInt(dlc.product_id, 1);
	}
}
