using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"TouramentScene", the social part: Facebook, the free gift and the weekly tournament.</summary>
	public static void BuildSocial()
	{
		Make<SocialContainerScript>("SocialContainer");
	}

	static void RegisterSocialPrefabs()
	{
	}
}
