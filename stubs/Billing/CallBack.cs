// Stand-in for the game's native billing bridge (CallBack), as CallBackReceiver.OnPurchase calls
// it. There is no store here: every purchase answers unpaid. As the native side does, the answer is
// the message OnBillingResult sent to the object that carries the game's CallBackReceiver;
// it is "payFailed", unless a test's own call set NextResult for the next purchase.
using System.Collections.Generic;
using UnityEngine;

public class CallBack
{
	static CallBack sInstance;
	/// <summary>Every billing asked for, as product id and price, e.g. "30鑽石 30".</summary>
	public static readonly List<string> Requests = new List<string>();
	/// <summary>
	/// The answer to the next DoBilling only ("paySuccess", "payFailed" or "payCancel"). Set only by a
	/// test; used up by one purchase and cleared on reset. Unset, a purchase fails.
	/// </summary>
	public static string NextResult;

	static CallBack()
	{
		Host.Resetting += () => {
			Requests.Clear();
			NextResult = null;
		};
	}

	public static CallBack Instance
	{
		get
		{
			if (sInstance == null) sInstance = new CallBack();
			return sInstance;
		}
	}

	public void DoBilling(string id, string price)
	{
		Requests.Add(id + " " + price);
		string result = NextResult ?? "payFailed";
		NextResult = null;
		foreach (Object found in Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			if (found.GetType().Name == "CallBackReceiver")
			{
				((MonoBehaviour)found).gameObject.SendMessage("OnBillingResult", result);
				return;
			}
		}
		Debug.LogError("CallBack: no CallBackReceiver to answer " + id);
	}
}
