using UnityEngine;

public static partial class GameScenes
{
	/// <summary>
	/// "TouramentScene", the social part: Facebook (profile, friends, weekly ranking, invites), the
	/// weekly tournament clock and the game services popup. Built after the shop part,
	/// whose info holder these scripts report to.
	/// </summary>
	public static void BuildSocial()
	{
		var holder = (GlobalInfoHolderScript)Object.FindObjectOfType(typeof(GlobalInfoHolderScript));
		SocialContainerScript social = Make<SocialContainerScript>("SocialContainer");
		social.GlobalInfoHolder = holder.gameObject;
		holder.SocialContainer = social.gameObject;

		FBFriendRootScript friends = Make<FBFriendRootScript>("FBFriendRoot");
		friends.gameObject.AddComponent<UITable>();
		friends.SocialContainerObj = social.gameObject;
		friends.GlobalInfoHolder = holder.gameObject;

		// UpdateEvent drives the Facebook login and picture steps of FBInfo and FacebookAPI.
		Make<FacebookAPI>("FacebookAPI").gameObject.AddComponent<UpdateEvent>();
		FBInfo info = Make<FBInfo>("FBInfo");
		info.FBRoot = friends;
		info.weekPanel.SetActive(false);
		Tap(info.FBLginBtn, friends.gameObject, "OnBtnLoginFBClicked");
		Tap(friends.BtnInviteFriend.gameObject, friends.gameObject, "OnInviteFriends");

		Make<WeeklyTouramentScript>("WeeklyTourament");

		PopupGameCenterScript popup = Make<PopupGameCenterScript>("PopupGameCenter");
		Tap(popup.gameObject, "BtnLeaderBoard", popup.gameObject, "OnBtnLeaderBoardClicked");
		Tap(popup.gameObject, "BtnAchievement", popup.gameObject, "OnBtnAchievementClicked");
		Tap(popup.gameObject, "BtnLogout", popup.gameObject, "OnBtnLogoutClicked");
		popup.gameObject.SetActive(false);
		holder.PopupGameCenter = popup.gameObject;
	}

	/// <summary>The "friend" row of the weekly ranking (FBInfo.CreateRank).</summary>
	static void RegisterSocialPrefabs()
	{
		var friend = new GameObject("friend");
		Child<UILabel>(friend, "score");
		Child<UILabel>(friend, "Name");
		Child<UILabel>(friend, "rankNum");
		Child<UITexture>(friend, "icon");
		Host.Prefabs["friend"] = friend;
	}
}
