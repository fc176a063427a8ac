// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices), as
// GlobalInfoHolderScript and PopupGameCenterScript call it: a local sign-in. authenticate signs the
// player in at once; the leaderboard and achievement screens are recorded, not shown.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static bool sSignedIn;
	/// <summary>The screens asked for, in order: "leaderboards" or "achievements".</summary>
	public static readonly List<string> ShownScreens = new List<string>();

	static PlayGameServices()
	{
		Host.Resetting += () => {
			sSignedIn = false;
			ShownScreens.Clear();
		};
	}

	public static bool isSignedIn()
	{
		return sSignedIn;
	}

	public static void authenticate()
	{
		sSignedIn = true;
	}

	public static void signOut()
	{
		sSignedIn = false;
	}

	public static void showLeaderboards()
	{
		ShownScreens.Add("leaderboards");
	}

	public static void showAchievements()
	{
		ShownScreens.Add("achievements");
	}
}
