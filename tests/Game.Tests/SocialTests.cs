/*
 * Drives the social, purchase, ad, redeem-code and notification flows through scenes on a
 * simulated host. Each test seeds fake responses first: FB graph replies, invite picks, a queued
 * purchase result or PlayerPrefs values. It then taps buttons or calls callbacks and asserts on
 * status-bar labels, PlayerPrefs keys and the calls the fakes record. Open builds the kept objects
 * only once per test, so the status bar, FB login state and PlayerPrefs carry over when a test
 * reopens a scene. Many tests end by requiring that Host.Exceptions is empty.
 */
using System.Linq;
using PlayHaven;
using UnityEngine;
using Xunit;

/// <summary>Facebook, game services, purchases, ads, redeem codes and notifications (issue 14).</summary>
public class SocialTests : GameTest
{
	// ---- 1. Facebook login -------------------------------------------------------------

	[Fact]
	public void SocialTabLoginShowsTheProfileAndPaysThirtyDiamonds()
	{
		// Graph replies are seeded before the scene opens so the login step finds them; the score
		// is asserted as label text.
		FB.Graph["/me"] = "{\"name\":\"Ann\"}";
		FB.Graph["/me/scores"] = "{\"data\":[{\"score\":1200}]}";
		Open("TouramentScene");
		FBInfo info = Find<FBInfo>();
		// The thirty-diamond badge shows while the first-login reward is unclaimed.
		Assert.True(info.thirtyDiamond.activeSelf);

		Login();

		Assert.Equal("Ann", info.Name.text);
		Assert.Equal("1200", info.ScoreLab.text);
		Assert.False(info.FBLginBtn.activeSelf);
		// Diamonds start at zero in each test, so "30" means the reward was paid exactly once.
		Assert.Equal("30", Bar().StatusBarDiamondLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ReturningPlayerIsLoggedInOnEnteringTheTabWithoutASecondReward()
	{
		// A FIRSTTIMELOGIN of 1 makes the player count as returning: entering the tab logs in, the
		// badge stays hidden and diamonds stay at 0.
		PlayerPrefs.SetInt("FIRSTTIMELOGIN", 1);
		FB.Graph["/me"] = "{\"name\":\"Ann\"}";
		Open("TouramentScene");
		Host.Step();

		Assert.True(FB.IsLoggedIn);
		Assert.Equal("Ann", Find<FBInfo>().Name.text);
		Assert.False(Find<FBInfo>().thirtyDiamond.activeSelf);
		Assert.Equal("0", Bar().StatusBarDiamondLabel.text);
	}

	// ---- 2. Weekly ranking ---------------------------------------------------------------

	[Fact]
	public void WeeklyRankingListsTheFriendsByScoreWithRankNumbers()
	{
		// Scores are given out of order (50, 300, 120) so the expected rows 1 Cy 300, 2 Di 120, 3
		// Bo 50 prove the sort and the rank numbering.
		FB.Graph["/" + FB.AppId + "/scores?fields=user,score"] = "{\"data\":[" + Friend("1", "Bo", 50) + "," + Friend("2", "Cy", 300) + "," + Friend("3", "Di", 120) + "]}";
		Open("TouramentScene");
		FBInfo info = Find<FBInfo>();

		// The test expects the panel to be open, with filled rows, after the two clicks that
		// follow this login.
		info.Weekly.gameObject.SendMessage("OnClick");   // logged out: logs in first
		Host.Step();
		info.Weekly.gameObject.SendMessage("OnClick");
		info.Weekly.gameObject.SendMessage("OnClick");

		Assert.True(info.weekPanel.activeSelf);
		string[] rows = info.Grid.transform.Cast<Transform>()
			.Select(r => Label(r, "rankNum") + " " + Label(r, "Name") + " " + Label(r, "score")).ToArray();
		Assert.Equal(new[] { "1 Cy 300", "2 Di 120", "3 Bo 50" }, rows);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WeeklyPanelOpensEmptyWhileTheFriendsScoresAreNotIn()
	{
		Open("TouramentScene");
		FBInfo info = Find<FBInfo>();
		// The app scores key is never seeded, so the panel must still open with an empty grid and
		// raise no exception.
		Login();   // the friends' scores request gets no answer

		info.Weekly.gameObject.SendMessage("OnClick");

		Assert.True(info.weekPanel.activeSelf);
		Assert.Equal(0, info.Grid.transform.childCount);
		Assert.Empty(Host.Exceptions);
	}

	// ---- 3. Invite friends ---------------------------------------------------------------

	[Fact]
	public void EachNewlyInvitedFriendGivesTwoDiamondsOnce()
	{
		// The login reward counts as claimed, so only invites add diamonds: two new friends at 2
		// each gives 4.
		PlayerPrefs.SetInt("FIRSTTIMELOGIN", 1);
		Open("TouramentScene");
		FB.InvitePicks.AddRange(new[] { "11", "12" });
		Invite();
		Assert.Equal("4", Bar().StatusBarDiamondLabel.text);

		// Reopening keeps PlayerPrefs, so "12" is already in INVITEDFRIENDLIST and only "13" is
		// new: 4 + 2 = 6, with one app request per invite.
		Open("TouramentScene");
		FB.InvitePicks.AddRange(new[] { "12", "13" });
		Invite();

		Assert.Equal("6", Bar().StatusBarDiamondLabel.text);
		Assert.Contains("\"13\"", PlayerPrefs.GetString("INVITEDFRIENDLIST"));
		Assert.Equal(2, FB.AppRequests.Count);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InvitingWhileLoggedOutOnlyLogsInAndACancelledInvitePaysNothing()
	{
		Open("TouramentScene");
		// Even with a pick queued, the first tap while logged out only logs in and sends no
		// request.
		FB.InvitePicks.Add("11");
		Tap(Find<FBFriendRootScript>().BtnInviteFriend.gameObject);
		Assert.True(FB.IsLoggedIn);
		Assert.Empty(FB.AppRequests);

		// With no picks the invite acts as cancelled: only the 30-diamond login reward remains and
		// no invited list is stored.
		FB.InvitePicks.Clear();
		Tap(Find<FBFriendRootScript>().BtnInviteFriend.gameObject);

		Assert.Equal("30", Bar().StatusBarDiamondLabel.text);
		Assert.False(PlayerPrefs.HasKey("INVITEDFRIENDLIST"));
	}

	// ---- 4. Post the score -----------------------------------------------------------------

	[Fact]
	public void SharingTheEndScorePaysTwoHundredCoinsForThreePostsThenHidesTheBadge()
	{
		Open("EndGameTouramentScence");
		var end = Find<EndGameTouramentScript>();
		Assert.True(plusCoins.Instance.plusCoins_Tourament.activeSelf);
		int coins = int.Parse(Bar().StatusBarCoinLabel.text);

		// Four taps give four feed posts, but only three pay 200 coins each (+600), after which
		// the badge is hidden.
		for (int i = 0; i < 4; i++)
		{
			Tap(end, "BtnShareFB");   // the first one logs in, then posts
			Host.Step();
		}

		Assert.Equal(4, FB.Feeds.Count);
		Assert.Equal((coins + 600).ToString(), Bar().StatusBarCoinLabel.text);
		Assert.False(plusCoins.Instance.plusCoins_Tourament.activeSelf);
	}

	// ---- 5. Game services ----------------------------------------------------------------

	[Fact]
	public void GameServicesSignInThenThePopupShowsBoardsAndSignsOut()
	{
		Open("TouramentScene");
		var holder = Find<GlobalInfoHolderScript>();
		// The first tap only signs in; the popup opens on the second tap.
		Tap(holder, "BtnGameCenter");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.False(holder.PopupGameCenter.activeSelf);

		Tap(holder, "BtnGameCenter");
		Assert.True(holder.PopupGameCenter.activeSelf);
		Tap(holder.PopupGameCenter.transform, "BtnLeaderBoard");
		Tap(holder.PopupGameCenter.transform, "BtnAchievement");
		Tap(holder.PopupGameCenter.transform, "BtnLogout");

		// ShownScreens records the screens in the order they were tapped.
		Assert.Equal(new[] { "leaderboards", "achievements" }, PlayGameServices.ShownScreens);
		Assert.False(PlayGameServices.isSignedIn());
		Assert.False(holder.PopupGameCenter.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	// ---- 6. Purchases ----------------------------------------------------------------------

	[Fact]
	public void UnpaidPurchaseGrantsNothingAndPaidPacksCreditDoubleOnlyTheFirstTime()
	{
		Open("TouramentScene");
		// With no result queued, and then with payCancel, nothing is credited and the
		// first-purchase panel stays visible.
		CallBackReceiver.Instance.OnPurchase("30鑽石", "30");
		CallBack.NextResult = "payCancel";
		CallBackReceiver.Instance.OnPurchase("80鑽石", "60");
		Assert.Equal("0", Bar().StatusBarDiamondLabel.text);
		Assert.True(UniversalBarManager.INSTANCE.firstPurchasePanel.activeSelf);

		// The first paid 30 pack credits double (60) and the second credits 30, so the total is 90
		// and the first-purchase panel is then hidden.
		CallBack.NextResult = "paySuccess";
		CallBackReceiver.Instance.OnPurchase("30鑽石", "30");
		CallBack.NextResult = "paySuccess";
		CallBackReceiver.Instance.OnPurchase("30鑽石", "30");

		Assert.Equal("90", Bar().StatusBarDiamondLabel.text);
		Assert.False(UniversalBarManager.INSTANCE.firstPurchasePanel.activeSelf);
	}

	[Fact]
	public void PaidUnlimitedHeartsAndNoAdsSetTheModesAndStopTheAds()
	{
		Open("TouramentScene");
		// Six sessions are set so that, without the no-ads purchase, going back could make an ad
		// request; the test expects none.
		PlayerPrefs.SetInt("gameSessions", 6);
		// Without a queued paySuccess this purchase must not turn on unlimited hearts.
		CallBackReceiver.Instance.OnPurchase("無限愛心", "60");
		Assert.False(PlayerInfo.INSTANCE.IsUnlimitedHeartMode());

		CallBack.NextResult = "paySuccess";
		CallBackReceiver.Instance.OnPurchase("無限愛心", "60");
		CallBack.NextResult = "paySuccess";
		CallBackReceiver.Instance.OnPurchase("移除廣告", "150");
		Tap(Find<GlobalInfoHolderScript>().BtnBack);

		Assert.True(PlayerInfo.INSTANCE.IsUnlimitedHeartMode());
		Assert.True(Bar().StatusBarUnlimitedHeartSprite.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerInfo_NO_ADS"));
		Assert.Empty(PlayHavenManager.ContentRequests);
	}

	// ---- 7. Ads --------------------------------------------------------------------------

	[Fact]
	public void FreeDiamondButtonsOpenTheOfferWall()
	{
		// The main menu is built directly rather than through Open; OffersShown keeps counting
		// across both scenes.
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		GameScenes.BuildMainMenu();
		Host.Step();
		GameObject free = GameObject.Find("FreeBtn");
		free.SendMessage("OnClick");
		Assert.Equal(1, TapjoyPlugin.OffersShown);

		Application.LoadLevel("TouramentScene");
		Host.Step(2);
		Tap(Find<GlobalInfoHolderScript>(), "BtnFree");
		Assert.Equal(2, TapjoyPlugin.OffersShown);
	}

	[Fact]
	public void EachLaunchCountsASessionAndTheRuleAllowsTheSixth()
	{
		// Starting from 4 sessions, the first scene brings the count to 5 with no content request,
		// and the later RootScene brings it to 6, where game_launch is requested.
		PlayerPrefs.SetInt("begin game", 1);
		PlayerPrefs.SetInt("gameSessions", 4);
		GameScenes.Register();
		GameScenes.BuildFirstScene();
		Host.Step(2);
		Assert.Empty(PlayHavenManager.ContentRequests);

		Host.Create<RootSceneScript>("RootScene");
		Host.Step(2);

		Assert.Equal(6, PlayerPrefs.GetInt("gameSessions"));
		Assert.Contains("game_launch", PlayHavenManager.ContentRequests);
	}

	// ---- 8. Redeem codes -----------------------------------------------------------------

	[Theory]
	[InlineData("Taiwan", "CANDY2014", "兌換碼不存在")]
	[InlineData("English", "", "Passwrd not Exist")]
	public void TypedCodeIsRefusedInTheCurrentLanguageAndNothingIsCredited(string language, string code, string message)
	{
		// The language is stored before the scene opens so the refusal text comes out in that
		// language; both an unknown code and an empty code must be refused.
		PlayerPrefs.SetString("Language", language);
		Open("TouramentScene");
		var holder = Find<GlobalInfoHolderScript>();
		Tap(holder, "BtnExchange");
		mScript.Instance.myInput.text = code;
		mScript.Instance.exchangeBtn.gameObject.SendMessage("OnClick");

		Assert.Equal(message, holder.ExchangeLabel.text);
		Assert.Equal("0", Bar().StatusBarCoinLabel.text);
		Assert.Equal("0", Bar().StatusBarDiamondLabel.text);
		// The used-code key must stay absent, showing that no code was consumed.
		Assert.False(PlayerPrefs.HasKey("TheUniquePasswordHaveBeenUsed"));
	}

	// ---- 9. Notifications ----------------------------------------------------------------

	[Fact]
	public void PausingSchedulesTheHeartFullAndFreeGiftNotifications()
	{
		// With level 1 and 3 hearts, the heart-full delay is expected between 1420 and 1440
		// seconds.
		PlayerPrefs.SetInt("PlayerInfo_LEVEL", 1);
		PlayerPrefs.SetInt("PlayerInfo_HEART", 3);
		Open("TouramentScene");
		// Collecting the gift starts the wait that the gift-ready notification is expected to
		// cover, 6 * 3600 seconds less up to 20 seconds of slack.
		Tap(Find<FreeGiftScript>().BtnCollectGift.gameObject);
		Host.Step();

		Host.Pause(true);

		int heart = Scheduled("scheduleHeartFullEvent");
		Assert.InRange(heart, 720 + 700, 720 + 720);
		Assert.InRange(Scheduled("scheduleFreeGiftReadyEvent"), 6 * 3600 - 20, 6 * 3600);
	}

	[Fact]
	public void NothingIsScheduledWithFullHeartsAndTheGiftReady()
	{
		Open("TouramentScene");
		Host.Pause(true);
		// With default prefs, pausing must record no Android schedule call at all.
		Assert.DoesNotContain(AndroidJavaObject.calls, c => c.Contains("schedule"));
	}

	// ---- helpers -------------------------------------------------------------------------

	static void Open(string scene)
	{
		GameScenes.Register();
		// Kept objects are built only when none exist, so the same status bar serves every scene a
		// test opens.
		if (UniversalBarManager.INSTANCE == null) GameScenes.BuildKeptObjects();
		Application.LoadLevel(scene);
		Host.Step(2);
	}

	static T Find<T>() where T : Object
	{
		// Returns the first active object of that type found, or null if there is none.
		return (T)Object.FindObjectOfType(typeof(T));
	}

	static StatusBarScript Bar()
	{
		return UniversalBarManager.INSTANCE.GetComponent<StatusBarScript>();
	}

	static void Login()
	{
		Tap(Find<FBInfo>().FBLginBtn);
	}

	static void Invite()
	{
		if (!FB.IsLoggedIn) Login();
		Tap(Find<FBFriendRootScript>().BtnInviteFriend.gameObject);
		// Clears the picks so that a later invite starts with none queued.
		FB.InvitePicks.Clear();
	}

	static string Friend(string id, string name, int score)
	{
		// Builds one entry of the graph scores reply, for example
		// {"user":{"id":"1","name":"Bo"},"score":50}.
		return "{\"user\":{\"id\":\"" + id + "\",\"name\":\"" + name + "\"},\"score\":" + score + "}";
	}

	static string Label(Transform row, string child)
	{
		return row.Find(child).GetComponent<UILabel>().text;
	}

	static int Scheduled(string method)
	{
		// Single requires exactly one recorded call to the method; the integer argument is parsed
		// from between the parentheses, so "x.scheduleHeartFullEvent(1430)" gives 1430.
		string call = AndroidJavaObject.calls.Single(c => c.Contains("." + method + "("));
		return int.Parse(call.Substring(call.IndexOf('(') + 1).TrimEnd(')'));
	}
}
