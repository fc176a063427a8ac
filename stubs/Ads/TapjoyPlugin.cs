// Stand-in for the Tapjoy ads plug-in (TapjoyPlugin), as TaskLoader calls it. The offer wall is
// not shown; each request is only counted.
using UnityEngine;

public static class TapjoyPlugin
{
	/// <summary>How many times the offer wall was asked for.</summary>
	public static int OffersShown;

	static TapjoyPlugin()
	{
		Host.Resetting += () => { OffersShown = 0; };
	}

	public static void ShowOffers()
	{
		OffersShown++;
	}
}
