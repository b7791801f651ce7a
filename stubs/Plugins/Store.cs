// Stand-in for the native store binding (StoreKit-style) that dlcmanager buys and restores
// through. It always answers "not paid": a purchase fails (payment not possible) and a restore
// returns no transaction. Only a test's own call, StoreKitBinding.TestOnlyMarkPaid(productId)
// (internal: only the Game.Tests assembly sees it), makes it answer paid for that product id;
// TestOnlyReset() takes that back. No setting, scene, start or Player command reaches them.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public enum StoreKitTransactionState { Purchased = 1, Failed = 2, Restored = 3 }

// What the store answers for one product: its id, the state, and why it failed.
public class StoreKitTransaction
{
	public string productIdentifier = "";
	public StoreKitTransactionState state;
	public string error = "";
}

public static class StoreKitBinding
{
	static readonly List<string> paid = new List<string>();

	// Buys one of the product: Purchased when paid, else Failed with the reason.
	public static StoreKitTransaction purchaseProduct(string productIdentifier)
	{
		StoreKitTransaction t = new StoreKitTransaction { productIdentifier = productIdentifier };
		// A purchase goes through only for an id a test marked paid; no payment is ever asked for.
		if (paid.Contains(productIdentifier))
		{
			t.state = StoreKitTransactionState.Purchased;
			Debug.Log("[store] " + productIdentifier + " purchased");
		}
		else
		{
			t.state = StoreKitTransactionState.Failed;
			t.error = "payment not possible: not paid";
			Debug.Log("[store] " + productIdentifier + " not purchased: " + t.error);
		}
		return t;
	}

	// The transactions the account completed before, each in the Restored state.
	public static StoreKitTransaction[] restoreCompletedTransactions()
	{
		StoreKitTransaction[] restored = new StoreKitTransaction[paid.Count];
		for (int i = 0; i < paid.Count; i++)
			restored[i] = new StoreKitTransaction { productIdentifier = paid[i], state = StoreKitTransactionState.Restored };
		Debug.Log("[store] restored " + restored.Length + " transaction(s)");
		return restored;
	}

	// For tests only: from now on the store answers paid for this product id.
	internal static void TestOnlyMarkPaid(string productIdentifier)
	{
		if (!paid.Contains(productIdentifier)) paid.Add(productIdentifier);
	}

	// For tests only: the store answers unpaid for every product again.
	internal static void TestOnlyReset()
	{
		paid.Clear();
	}
}
