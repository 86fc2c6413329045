// Stand-in for Unibill's Unibiller (billing); not the library. Billing is not rebuilt: it answers unpaid.
// Initialise succeeds at once; every item the game asks for exists with a title and a price; nothing was
// ever bought (GetPurchaseCount is 0); a purchase fails through onPurchaseFailed; a restore reports success
// with nothing bought. There is no public way to mark an item paid: the counts live in the private static
// field "purchaseCounts" (Dictionary<string, int>), which only test code may set, by reflection.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067 // nothing is ever bought, cancelled or refunded, so those events are never raised
public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<bool> onTransactionsRestored;

	private static Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
	private static Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static bool Initialised { get; private set; }

	public static void Initialise()
	{
		Initialised = true;
		Debug.Log("Unibill (stand-in): initialised");
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		if (id == null)
			return null;
		PurchasableItem item;
		if (!items.TryGetValue(id, out item))
		{
			item = new PurchasableItem(id);
			items[id] = item;
		}
		return item;
	}

	public static int GetPurchaseCount(string id)
	{
		int count;
		return id != null && purchaseCounts.TryGetValue(id, out count) ? count : 0;
	}

	public static void initiatePurchase(string id, string developerPayload)
	{
		Debug.Log("Unibill (stand-in): purchase of " + id + " is not available; it fails");
		if (onPurchaseFailed != null)
			onPurchaseFailed(GetPurchasableItemById(id));
	}

	public static void restoreTransactions()
	{
		Debug.Log("Unibill (stand-in): restore finds nothing bought");
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}
}
