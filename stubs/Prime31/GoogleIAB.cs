// Stand-in for Prime31's Google Play in-app billing plug-in (GoogleIAB), as MyGooglePurchase and
// SpecialItemScript call it. There is no store here: init keeps the key, purchaseProduct records the
// product and nothing is ever bought. Nothing in the game listens for a purchase answer, so none is sent.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>The public key given to init; null before init.</summary>
	public static string Key;
	/// <summary>Every product id the game asked to buy, in order.</summary>
	public static readonly List<string> PurchaseRequests = new List<string>();

	static GoogleIAB()
	{
		Host.Resetting += () => {
			Key = null;
			PurchaseRequests.Clear();
		};
	}

	public static void init(string publicKey)
	{
		Key = publicKey;
	}

	public static void purchaseProduct(string sku)
	{
		PurchaseRequests.Add(sku);
		Debug.Log("GoogleIAB: purchase of " + sku + " not made (no store)");
	}
}
