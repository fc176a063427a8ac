/*
 * Each test stages game state through PlayerPrefs and the game's singletons (PlayerInfo,
 * GamePlayConfigs, DataBase, GameManager, EatCandy), opens a screen through the helpers at the
 * bottom, advances frames with Host.Step or game time with Host.Run, and then reads labels, active
 * flags and saved values. The helpers call GameScenes.Register and BuildKeptObjects before any
 * level loads. The missions, items and XP must be written before the screen that reads them is
 * opened. Most tests end by checking that Host.Exceptions stayed empty, so an error thrown in a
 * frame fails the test even when every label is right.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The end of a round (tournament and time attack), its missions and dialogs, the stage select,
/// the clock bonus and the weekly tournament clock.
/// </summary>
public class EndRoundTests : GameTest
{
	// ---- tournament end -----------------------------------------------------------------

	[Fact]
	public void TournamentEndAddsTheXpRaisesTheLevelCreditsTheCoinsAndUnlocks()
	{
		// 250 saved plus the round's 200 gives 450, the LevelExp checked below.
		PlayerInfo.INSTANCE.LevelExp = 250;
		PlayerPrefs.SetInt(GameConfig.scoreForEnless, 400);
		CandyItemSavedData candyAtLevel2 = Candy(1, 2);
		CandyItemSavedData candyAtLevel5 = Candy(2, 5);

		EndGameTouramentScript end = EndTournament(500, 30);
		Host.Run(0.7f);

		// The round's 200 XP take the 250 saved past level 1's 400: level 2, whose 2% raise the score.
		Assert.Equal(2, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL));
		Assert.Equal(450, PlayerInfo.INSTANCE.LevelExp);
		// 500 plus 2% of 500 is 510, and the 200 XP plus 2% (4) is 204.
		Assert.Equal((500 + 500 * 2 / 100).ToString(), end.tourementScoreLabel.text);
		Assert.Equal((200 + (int)(200 * 0.02f)).ToString(), end.tourementStarLabel.text);
		Assert.Equal("30", end.tourementCoinLabel.text);
		Assert.Equal(30, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		// Candy 1 unlocks at level 2, which the round reached, so it turns BUY; candy 2 needs
		// level 5 and stays UNLOCK.
		Assert.Equal("BUY", PlayerPrefs.GetString("CandyItemScript_1_State"));
		Assert.Equal("UNLOCK", candyAtLevel5.State);
		// The best score was 400 and this round scored 500, so the new-record badge shows.
		Assert.True(end.NewHighScore.activeInHierarchy);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// With 199 saved, 199 + 200 = 399 stays below 400 and the level stays 1; with 200 saved, the
	/// sum is exactly 400 and the level becomes 2.
	/// </summary>
	[Theory]
	[InlineData(199, 1)]
	[InlineData(200, 2)]
	public void LevelRisesByOneOnlyWhenTheXpReachesTheCumulativeThreshold(int savedXp, int level)
	{
		// Level 1 costs 400 XP; the round gives 200.
		PlayerInfo.INSTANCE.LevelExp = savedXp;
		EndTournament(0, 0);
		Host.Run(0.1f);
		Assert.Equal(level, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL));
		Assert.Equal(savedXp + 200, PlayerInfo.INSTANCE.LevelExp);
	}

	[Theory]
	[InlineData(3, 400, true)]
	[InlineData(-1, 600, false)]
	public void XpBonusAndNewRecordShowOnlyWhileTheyHold(double bonusHours, int bestScore, bool shown)
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		// Positive hours give a running bonus, which multiplies the 200 XP by 1.3; -1 hours gives
		// one that has already run out. The best score of 400 is below the round's 500 and 600 is
		// above it.
		DataBase.Instance.SetExpBonus(bonusHours);
		PlayerPrefs.SetInt(GameConfig.scoreForEnless, bestScore);
		EndGameTouramentScript end = EndTournament(500, 0);
		Host.Run(0.7f);
		int xp = shown ? (int)(200 * 1.3f) : 200;
		Assert.Equal((xp + (int)(xp * 0.02f)).ToString(), end.tourementStarLabel.text);
		Assert.Equal(shown, end.NewHighScore.activeInHierarchy);
	}

	// ---- missions at the end --------------------------------------------------------------

	[Fact]
	public void CompletedMissionIsReplacedItsRewardCreditedAndItsRowShowsTheNewOne()
	{
		// The fourth to seventh fields are the target, coins, XP and diamonds, as the asserts
		// below show: type 8 is scoring 100 points for 120 coins, 30 XP and 2 diamonds, and type 1
		// is eating 50 candies.
		Missions("2,8,False,100,120,30,2", "2,1,False,50,80,20,0", "2,9,False,40,60,10,0");
		// Counting 100 scores meets the first mission's target before the round ends.
		StatisticModel.INSTANCE.AddAmount(100, STCountType.COUNT_SCORES);
		string scoresMission = PlayerPrefs.GetString("mission1");

		EndGameTouramentScript end = EndTournament(100, 0);
		// At 0.2 s the row still shows the finished mission with its sprite on; the replacement
		// comes only after the further 1.5 s.
		Host.Run(0.2f);
		Assert.Equal("Score 100 points", end.tourementPiranhaLabel.text);
		Assert.True(end.piranhaSpriteActive.gameObject.activeSelf);

		Host.Run(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("amountCompleted-missionName-scores"));
		Assert.NotEqual(scoresMission, PlayerPrefs.GetString("mission1"));
		// The round paid 0 coins, so all 120 coins come from the mission; LevelExp is the round's
		// 200 plus the mission's 30.
		Assert.Equal(120, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.Equal(2, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND));
		Assert.Equal(200 + 30, PlayerInfo.INSTANCE.LevelExp);
		MissionInfo fresh = MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[0];
		Assert.Equal(fresh.firstLine, end.tourementPiranhaLabel.text);
		Assert.Equal(fresh.coins.ToString(), end.tourementCoinPiranhaLabel.text);
		Assert.False(end.piranhaSpriteActive.gameObject.activeSelf);
		Assert.Equal("Eat 50 candies", end.tourementMetersLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	// ---- level-up and unlock dialogs ------------------------------------------------------

	[Fact]
	public void LevelUpThenUnlockDialogsShowInTurnAndTheLevelUpGrantsItsReward()
	{
		// Levels 1 to 5 cost 400 + 600 + 600 + 800 + 1000 XP: the round's 200 reach level 6.
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.LEVEL, 5);
		// 3200 + 200 = 3400, the full sum of the costs of levels 1 to 5.
		PlayerInfo.INSTANCE.LevelExp = 3200;
		// Both the candy and the chameleon need level 6, so the unlock dialog has two entries to
		// show after the level-up one: first the candy, then the chameleon.
		Candy(1, 6);
		ChameleonSavedData chameleon = ChameleonItemScript.ReLoadItemSavedData(typeof(ChameleonItemScript), 3,
			new HeroAnimationNames("fast"), new ChameleonShopInfo { characterLevel = 6 });
		GamePlayConfigs.INSTANCE.ChameleonSavedDatas.Add(chameleon);
		int hearts = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);

		EndTournament(0, 0);
		Host.Run(1f);
		// The cast itself checks that an unlocked chameleon gives the animator subtype that can
		// show a chameleon.
		var animator = (EndGameDialogAnimatorWithUnlockedChameleons)GameObject.FindGameObjectWithTag("EndGameDialogAnimator").GetComponent<EndGameDialogAnimator>();
		EndGameLevelUpDialogScript levelUp = animator.GetLevelUpDialogScript();
		Assert.True(levelUp.gameObject.activeInHierarchy);
		Assert.Equal("6", levelUp.levelUpLabel.text);
		Assert.Equal("100", levelUp.leveUpCoinLabel.text);
		Assert.Equal("1", levelUp.leveUpDiamondLabel.text);
		// Reaching level 6 grants 5 hearts, 100 coins and 1 diamond; the round paid no coins, so
		// the coin balance is exactly 100.
		Assert.Equal(hearts + 5, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART));
		Assert.Equal(100, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.Equal(1, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND));

		Tap(levelUp, "BtnClose");
		var unlock = (EndGameUnlockDialogWithChameleons)animator.GetUnlockDialogScript();
		Assert.False(levelUp.gameObject.activeInHierarchy);
		Assert.True(unlock.gameObject.activeInHierarchy);
		Assert.Equal("prima-shop-item-candy-6", unlock.GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("You have unlocked a new candy", unlock.UnlockMessageLabel.text);

		// The second close switches the same dialog from the candy sprite to the chameleon running
		// its "fast" animation and marks the chameleon BUY.
		Tap(unlock, "BtnClose");
		Assert.Equal("Run_fast", unlock.HeroBoneAnimation.playing);
		Assert.True(unlock.HeroBoneAnimation.gameObject.activeInHierarchy);
		Assert.False(unlock.GetComponentInChildren<UISprite>(true).gameObject.activeSelf);
		Assert.Equal("You have unlocked a new chameleon", unlock.UnlockMessageLabel.text);
		Assert.Equal("BUY", chameleon.State);

		// The third close, with nothing left to show, hides the whole animator.
		Tap(unlock, "BtnClose");
		Assert.False(animator.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutAChameleonTheDialogSceneTakesItsUnlockDialogFromThePrefab()
	{
		// The candy and the place both unlock at level 2, which 200 saved plus the round's 200 =
		// 400 XP reaches.
		Candy(1, 2);
		var place = new PlaceItemSavedData();
		place.OnCreateV2("PlaceItemScript", 2, new ItemSpriteNames("place-2", "place-2"), new PlaceShopInfo { characterLevel = 2 });
		place.State = "UNLOCK";
		GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.Add(place);
		PlayerInfo.INSTANCE.LevelExp = 200;

		EndTournament(0, 0);
		Host.Run(1f);
		EndGameDialogAnimator animator = GameObject.FindGameObjectWithTag("EndGameDialogAnimator").GetComponent<EndGameDialogAnimator>();
		Assert.IsNotType<EndGameDialogAnimatorWithUnlockedChameleons>(animator);
		Tap(animator.GetLevelUpDialogScript(), "BtnClose");
		EndGameUnlockDialog unlock = animator.GetUnlockDialogScript();
		Tap(unlock, "BtnClose");
		// With no chameleon unlocking, the unlock dialog is the plain one from the prefab, placed
		// under the animator.
		Assert.Same(animator.transform, unlock.transform.parent);
		UISprite[] sprites = unlock.GetComponentsInChildren<UISprite>(true);
		// After the candy is closed, the place is showing: the first sprite is hidden and the
		// second shows "place-2".
		Assert.Equal(new[] { false, true }, Array.ConvertAll(sprites, s => s.gameObject.activeSelf));
		Assert.Equal("place-2", sprites[1].spriteName);
		Assert.Equal("You have unlocked a new place", unlock.UnlockMessageLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	// ---- continue and share ---------------------------------------------------------------

	[Fact]
	public void ShareLogsInAndPostsTheScoreAndContinueSavesTheMissionValuesAndOpensTheShop()
	{
		EndGameTouramentScript end = EndTournament(500, 0);
		Host.Run(0.7f);
		// FB is set up before Share so that the login and the post can run over the next two
		// frames.
		FB.Init(null);
		Tap(end, "BtnShareFB");
		Host.Step(2);
		// 505 is the round's 500 raised by 1%.
		Assert.Equal(new[] { "I got 505 score in Candy Meleon" }, FB.Feeds);

		// The mission counter changed just before Continue must appear in the JSON saved under
		// MISSIONVALUES.
		DataBase.Instance.missionValue.HundredCandys = 42;
		Tap(end, "BtnContinue");
		Host.Step();
		Assert.Equal("TouramentScene", Application.loadedLevelName);
		Assert.Contains("\"HundredCandys\":42", PlayerPrefs.GetString("MISSIONVALUES"));
	}

	// ---- time-attack end ------------------------------------------------------------------

	[Fact]
	public void TimeAttackEndCountsTheRoundShowsItsStarsAndContinueGoesToTheStages()
	{
		EndGameTimeAttackScript end = EndTimeAttack(50, 12);
		// 50 passes 40 for two stars and is (50 − 40) / (60 − 40) = 0.5 of the way to 60, so 2.5
		// is saved for stage 2.
		Host.Run(1.5f);

		// Thresholds 20, 40, 60: a score of 50 is two stars and half the way to the third.
		Assert.Equal(2.5f, PlayerPrefs.GetFloat("starForStage2"));
		Assert.Equal("50", end.endScoreLabel.text);
		Assert.Equal("12", end.endCoinLabel.text);
		Assert.Equal(12, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		// The bar shows 2.5 of 3 stars, about 0.833.
		Assert.Equal(2.5f / 3f, end.endProgressBar.sliderValue, 3);
		Assert.Equal(new[] { true, true, false }, Stars(end));
		Assert.False(end.starLevel2Label.gameObject.activeSelf);
		// Only the label of the next threshold shows, here 60 for the third star.
		Assert.True(end.starLevel3Label.gameObject.activeSelf);
		Assert.Equal("60", end.starLevel3Label.text);

		Tap(end.endGameGroupButtons.transform, "BtnContinue");
		Host.Step();
		Assert.Equal("StageScene", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TimeAttackEndWithoutAStarShowsEveryThresholdAndNoStar()
	{
		EndGameTimeAttackScript end = EndTimeAttack(10, 0);
		Host.Run(0.5f);
		Assert.Equal(new[] { false, false, false }, Stars(end));
		Assert.True(end.starLevel1Label.gameObject.activeSelf);
		// A score of 10 is half of the first threshold of 20, so the bar is 0.5 / 3, about 0.167.
		Assert.Equal(10f / 20f / 3f, end.endProgressBar.sliderValue, 3);
	}

	// ---- stage select ---------------------------------------------------------------------

	[Fact]
	public void OpenStageTappedWithAHeartSpendsItAndOffersTheClockBonus()
	{
		// The stars total 3 + 1.5 = 4.5, and the label shows 4.
		PlayerPrefs.SetFloat("starForStage1", 3f);
		PlayerPrefs.SetFloat("starForStage2", 1.5f);
		StageRootScript root = StageScene();
		Assert.Equal("4", root.numberOfStarsLabel.text);
		// Stage 2's 1.5 stars fill its slider to 1.5 / 3 = 0.5.
		Assert.Equal(0.5f, Stage(root, 2).GetComponentInChildren<UISlider>().sliderValue);
		// Stage 3 is open and stage 4 is locked, with 7 as its label.
		Assert.False(Lock(root, 3).activeSelf);
		Assert.True(Lock(root, 4).activeSelf);
		Assert.Equal("7", Lock(root, 4).GetComponentInChildren<UILabel>().text);

		Stage(root, 3).SendMessage("OnClick");
		Host.Run(0.7f);
		// Hearts start at 5, and the tap spends one.
		Assert.Equal(4, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART));
		Assert.Equal(3, StageItemScript.stageLevel);
		Assert.Equal(GameManager.GAME_MODE_TIME_ATTACK, GameManager.modeGame);
		Assert.True(root.SpecialItemContainer.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedStageDoesNothingAndWithoutAHeartTheHeartDialogOpens()
	{
		// Mode 1 is a marker: a locked stage must leave it unchanged.
		GameManager.modeGame = 1;
		StageRootScript root = StageScene();
		// No stars are saved, so stage 2 is locked.
		Stage(root, 2).SendMessage("OnClick");
		Host.Run(0.7f);
		Assert.Equal(5, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART));
		Assert.Equal(1, GameManager.modeGame);

		// With no hearts, an open stage opens the heart dialog instead of the clock offer and
		// leaves stageLevel at 0.
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.HEART, 0);
		Stage(root, 1).SendMessage("OnClick");
		Host.Run(0.7f);
		Assert.True(UniversalBarManager.INSTANCE.HeartDialogView.activeSelf);
		Assert.False(root.SpecialItemContainer.activeSelf);
		Assert.Equal(0, StageItemScript.stageLevel);
	}

	// ---- clock bonus ----------------------------------------------------------------------

	[Fact]
	public void ContinueChargesTheChosenClockAndLoadsTheRoundWithItsFlag()
	{
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.COIN, 3500);
		StageRootScript root = ClockOffer();
		// Choosing the second clock clears the first, so only B ends checked.
		root.mAmanzingClockBtn.SendMessage("OnClick");
		root.mMagicalClockBtn.SendMessage("OnClick");
		Assert.False(root.ACheck.activeSelf);
		Assert.True(root.BCheck.activeSelf);

		root.mContinueBtn.SendMessage("OnClick");
		Host.Step();
		Assert.Equal("MainGame", Application.loadedLevelName);
		// 3500 − 500 = 3000 coins are charged for the magical clock, and only its flag is set.
		Assert.Equal(500, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.True(mScript.Instance.MagicalClockPessed);
		Assert.False(mScript.Instance.AmanzingClockPessed);
	}

	/// <summary>
	/// Each row either lacks one coin for the clock's price (1000 for the amazing clock, 3000 for
	/// the magical one) or has enough coins but the button shows "timer-off"; in every row nothing
	/// is charged and neither flag is set.
	/// </summary>
	[Theory]
	[InlineData(999, "timer", false)]
	[InlineData(1000, "timer-off", false)]
	[InlineData(2999, "timer", true)]
	public void ClockCanBeChosenOnlyWithItsCoinsAndItsSprite(int coins, string sprite, bool tenSeconds)
	{
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.COIN, coins);
		StageRootScript root = ClockOffer();
		GameObject button = tenSeconds ? root.mMagicalClockBtn : root.mAmanzingClockBtn;
		button.GetComponent<UISprite>().spriteName = sprite;
		button.SendMessage("OnClick");
		root.mContinueBtn.SendMessage("OnClick");
		Host.Step();
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(coins, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.False(mScript.Instance.AmanzingClockPessed || mScript.Instance.MagicalClockPessed);
	}

	// ---- weekly tournament clock ----------------------------------------------------------

	[Fact]
	public void WeeklyClockShowsTheDaysHoursMinutesAndSecondsLeft()
	{
		// Saved ten seconds ago with 2 d 3 h 4 min 30 s left.
		WeeklyTouramentScript weekly = Weekly(DateTime.Now.AddSeconds(-10), ((2 * 24 + 3) * 60 + 4) * 60 + 30);
		Assert.Equal(new[] { "2", "3", "4" }, new[] { weekly.DayNumb.text, weekly.HourNumb.text, weekly.MinNumb.text });
		// 30 s saved minus the 10 s passed leaves 20; 19 is also allowed in case a second ticks
		// during the test.
		Assert.InRange(int.Parse(weekly.SecondNumb.text), 19, 20);
	}

	[Fact]
	public void WeeklyClockStartsTheNextWeekWhenOneEndedWhileAway()
	{
		// One day and 30 s were left three days ago: the next week has run two days less 30 s.
		WeeklyTouramentScript weekly = Weekly(DateTime.Now.AddDays(-3), 24 * 3600 + 30);
		// The old week ended 3 days − (1 day 30 s) = 1 day 23 h 59 min 30 s ago, so a seven-day
		// week has 5 days 30 s left.
		Assert.Equal(new[] { "5", "0", "0" }, new[] { weekly.DayNumb.text, weekly.HourNumb.text, weekly.MinNumb.text });
		Assert.InRange(int.Parse(weekly.SecondNumb.text), 29, 30);
	}

	// ---- after a round played through ----------------------------------------------------

	[Fact]
	public void RealRoundEndShowsTheBarForTheLevelUpWithItsBonusAndTheShopsPlayStartsTheNextRound()
	{
		// The round's 200 XP take the 250 saved past level 1's 400: level 2.
		PlayerInfo.INSTANCE.LevelExp = 250;
		// MenuToShop writes its default missions only when none are saved.
		MenuToShop();
		PlayEndless();
		Host.Run(1.5f);
		var animator = GameObject.FindGameObjectWithTag("EndGameDialogAnimator").GetComponent<EndGameDialogAnimator>();
		// Level 2's score bonus is 2%, shown on the level-up dialog.
		Assert.Equal("New Score Bonus 2%", animator.GetLevelUpDialogScript().leveUpScoreBonusLabel.text);
		Assert.True(UniversalBarManager.INSTANCE.gameObject.activeSelf);
		// The count-up from the old balance has ended at the new one.
		Assert.Equal(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN).ToString(),
			UniversalBarManager.INSTANCE.GetComponent<StatusBarScript>().StatusBarCoinLabel.text);
		Assert.Empty(Host.Exceptions);

		// Continue goes to the shop, and the shop's Play must load a new round.
		Tap(UnityEngine.Object.FindObjectOfType<EndGameTouramentScript>(), "BtnContinue");
		Host.Step(2);
		PlayFromShop();
		Assert.Equal("MainGame", Application.loadedLevelName);
	}

	[Fact]
	public void MissionsTheRoundCompletedPayTheirRewardsAtItsEnd()
	{
		// Eat 3 candies in a round: 50 coins, 10 XP, 1 diamond.
		Missions("3,1,False,3,50,10,1", "2,8,False,1000,120,30,0", "2,9,False,40,60,10,0");
		MenuToShop();
		int coins = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN);
		int diamonds = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND);
		// The three point candies meet the first mission's target of 3.
		PlayEndless(GameConfig.kCandyTypePoint1, GameConfig.kCandyTypePoint1, GameConfig.kCandyTypePoint1);
		Host.Run(1f);
		Assert.Equal(coins + 50, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.Equal(diamonds + 1, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND));
		// The round's 200 XP plus the mission's 10.
		Assert.Equal(200 + 10, PlayerInfo.INSTANCE.LevelExp);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AfterATimeAttackRoundTappingAStageOpensTheClockOfferAgain()
	{
		StageRootScript root = ClockOffer();
		// Continuing without a clock starts the time-attack round; the 40 s of game time run it
		// out to its end screen.
		root.mContinueBtn.SendMessage("OnClick");
		Host.Step(2);
		Host.Run(40f);
		Tap(UnityEngine.Object.FindObjectOfType<EndGameTimeAttackScript>().endGameGroupButtons.transform, "BtnContinue");
		Host.Step(2);
		root = UnityEngine.Object.FindObjectOfType<StageRootScript>();
		Stage(root, 1).SendMessage("OnClick");
		Host.Run(0.7f);
		Assert.True(root.SpecialItemContainer.activeSelf);
		// One heart went at each of the two stage taps: 5 − 2 = 3.
		Assert.Equal(3, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART));
		Assert.Empty(Host.Exceptions);
	}

	// ---- helpers --------------------------------------------------------------------------

	/// <summary>The menu (which reads the missions) and its Tournament button, to the shop.</summary>
	static void MenuToShop()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		// The guard keeps any missions that a test saved before this call.
		if (!PlayerPrefs.HasKey("mission1")) Missions("2,1,False,50,80,20,0", "2,8,False,1000,120,30,0", "2,9,False,40,60,10,0");
		PlayerPrefs.SetInt("begin game", 1);
		Application.LoadLevel("MainMenu");
		Host.Step();
		GameObject.Find("TournamentBtn").SendMessage("OnClick");
		Host.Step(2);
	}

	/// <summary>From the shop's Play, an endless round in which the mouth eats the candies given, then
	/// bad candy takes the three hearts; ends at the end screen.</summary>
	static void PlayEndless(params int[] candies)
	{
		PlayFromShop();
		EatCandy mouth = UnityEngine.Object.FindObjectOfType<EatCandy>();
		foreach (int type in candies) Eat(mouth, type);
		// A frame passes between the two bad candies before the round is left to run to its end
		// screen.
		Eat(mouth, GameConfig.kCandyTypeBad1);
		Host.Step();
		Eat(mouth, GameConfig.kCandyTypeBad2);
		Host.Run(2.5f);
		// The helper fails at once if the round did not reach the tournament end screen.
		Assert.Equal("EndGameTouramentScence", Application.loadedLevelName);
	}

	/// <summary>Play on the shop's social page, then on the tab it opens: the heart flies and the round loads.</summary>
	static void PlayFromShop()
	{
		GlobalInfoHolderScript holder = UnityEngine.Object.FindObjectOfType<GlobalInfoHolderScript>();
		// The first Play opens the shop's social page and the second, a frame later, the tab that
		// starts the round.
		holder.BtnPlay.SendMessage("OnClick");
		Host.Step();
		holder.BtnPlay.SendMessage("OnClick");
		// The 2 s let the heart fly; the two frames let the round's level load.
		Host.Run(2f);
		Host.Step(2);
	}

	static void Eat(EatCandy mouth, int type)
	{
		// A pooled candy, given its type, is delivered to the mouth as a trigger contact, as a
		// collision would be.
		Candy candy = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Candy>(Vector3.zero);
		candy.candyWithType(type);
		mouth.SendMessage("OnTriggerEnter", candy.collider);
	}

	/// <summary>Ends an endless round with this score and these coins (GameManager.ShowEndGame).</summary>
	static EndGameTouramentScript EndTournament(int score, int coins)
	{
		// The scenes are built only when no test built them first, so state set after an earlier
		// build (such as the XP bonus) is kept.
		if (!Host.Scenes.ContainsKey("EndGameTouramentScence"))
		{
			GameScenes.Register();
			GameScenes.BuildKeptObjects();
		}
		if (!PlayerPrefs.HasKey("mission1")) Missions("2,1,False,50,80,20,0", "2,8,False,1000,120,30,0", "2,9,False,40,60,10,0");
		// With this mode, ShowEndGame opens the tournament end screen, which the return finds
		// after one frame.
		GameManager.modeGame = GameManager.GAME_MODE_DOUBLE;
		EatCandy.score = score;
		EatCandy.mCoin = coins;
		GameManager.ShowEndGame();
		Host.Step();
		return (EndGameTouramentScript)UnityEngine.Object.FindObjectOfType(typeof(EndGameTouramentScript));
	}

	/// <summary>Ends a time-attack round of stage 2 (star thresholds 20, 40, 60).</summary>
	static EndGameTimeAttackScript EndTimeAttack(int score, int coins)
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		GameManager.modeGame = GameManager.GAME_MODE_TIME_ATTACK;
		// Stage 2 with thresholds 20, 40 and 60 is what the time-attack star tests compute
		// against.
		StageItemScript.stageLevel = 2;
		GameManager.basePointforStar1 = 20;
		GameManager.basePointforStar2 = 40;
		GameManager.basePointforStar3 = 60;
		EatCandy.score = score;
		EatCandy.mCoin = coins;
		GameManager.ShowEndGame();
		Host.Step();
		return (EndGameTimeAttackScript)UnityEngine.Object.FindObjectOfType(typeof(EndGameTimeAttackScript));
	}

	static bool[] Stars(EndGameTimeAttackScript end)
	{
		var shown = new bool[3];
		// The star objects are children named "1", "2" and "3".
		for (int i = 0; i < 3; i++) shown[i] = end.endStars.transform.Find((i + 1).ToString()).gameObject.activeSelf;
		return shown;
	}

	/// <summary>A candy of the shop, saved locked until the given level (as the shop loads it).</summary>
	static CandyItemSavedData Candy(int index, int level)
	{
		var candy = new CandyItemSavedData();
		// The sprite number is index + 5, so candy 1 shows "prima-shop-item-candy-6", the sprite
		// the unlock test checks.
		string sprite = "prima-shop-item-candy-" + (index + 5);
		candy.OnCreateV2("CandyItemScript", index, new ItemSpriteNames(sprite, sprite), new CandyShopInfo { characterLevel = level });
		GamePlayConfigs.INSTANCE.CandyItemSavedDatas.Add(candy);
		return candy;
	}

	static void Missions(params string[] saved)
	{
		// The strings go to mission1, mission2 and so on, in the order given.
		for (int i = 0; i < saved.Length; i++) PlayerPrefs.SetString("mission" + (i + 1), saved[i]);
	}

	static StageRootScript StageScene()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		Application.LoadLevel("StageScene");
		Host.Step(2);
		return UnityEngine.Object.FindObjectOfType<StageRootScript>();
	}

	/// <summary>
	/// Stages are children of the grid, named by their number.
	/// </summary>
	static GameObject Stage(StageRootScript root, int stage) { return root.stageGrid.transform.Find(stage.ToString()).gameObject; }

	static GameObject Lock(StageRootScript root, int stage) { return Stage(root, stage).transform.Find("LockItem").gameObject; }

	/// <summary>Stage 1 tapped: its heart has flown and the clock-bonus offer is open.</summary>
	static StageRootScript ClockOffer()
	{
		StageRootScript root = StageScene();
		Stage(root, 1).SendMessage("OnClick");
		Host.Run(0.7f);
		return root;
	}

	static WeeklyTouramentScript Weekly(DateTime saved, float restSecs)
	{
		PlayerPrefs.SetString("CountDownTimer_WeeklyTourament_LastSavedDate", saved.ToString());
		PlayerPrefs.SetFloat("CountDownTimer_WeeklyTourament_LastRestTime", restSecs);
		// One frame runs before the labels are read.
		WeeklyTouramentScript weekly = Host.Create<WeeklyTouramentScript>("WeeklyTourament");
		Host.Step();
		return weekly;
	}
}
