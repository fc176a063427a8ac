/*
 * Drives the main menu through the test host. StartMenu registers the scenes, builds the kept
 * objects and loads MainMenu; later loads reuse the kept objects through LoadMenu. Each test seeds
 * PlayerPrefs or model values before loading, sends OnClick to buttons by name, and reads labels,
 * sprites and saved prefs back. The GameTest base resets the host and the game's statics between
 * tests, so no saved state carries over. The first group covers what the menu's buttons do; the
 * second covers the daily reward, daily task, activity point and plist-parsing rules behind them.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	// ---- the jobs -----------------------------------------------------------------------

	[Fact]
	public void MenuStartShowsTheSavedOptionsAndPlaysTheMenuMusic()
	{
		// With sound saved as 0 and music left at its start value, the sound button should show
		// the fx-0 sprite and the music button music-1.
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SOUND_STATE, 0);
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		// The bar is switched off first, so the later assert shows that loading the menu turns it
		// back on.
		UniversalBarManager.INSTANCE.gameObject.SetActive(false);
		MainPage page = LoadMenu();

		Assert.True(UniversalBarManager.INSTANCE.gameObject.activeSelf);
		Assert.Equal("menuAudio_ambient1", AudioManager.Instance.audioSourceBG.clip.name);
		Assert.True(AudioManager.Instance.audioSourceBG.isPlaying);
		Assert.Equal("mm-fx-0-button", page.soundButton.normalSprite);
		Assert.Equal("mm-music-1-button", page.musicButton.normalSprite);
		Assert.Equal("mm-controls-button-dpad", page.controlButton.normalSprite);
		Assert.Equal("繁體中文", page.LanguageLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OptionButtonsSwitchTheSavedStatesTheSpritesAndTheSound()
	{
		MainPage page = StartMenu();
		Tap("optionBtn");
		AudioSource fx = AudioManager.Instance.audioSourceSound;

		Tap("SoundBtn");
		// The count is taken after sound goes off. The music and control taps must then add no
		// one-shots, and turning sound back on adds exactly one. Each first tap flips its saved
		// state to 0, and the control sprite goes from dpad to tilt.
		int clicks = fx.oneShots.Count;
		Tap("MusicBtn");
		Tap("ControlBtn");
		Assert.Equal(clicks, fx.oneShots.Count);
		Assert.False(AudioManager.Instance.audioSourceBG.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerInfo_SOUND_STATE"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerInfo_MUSIC_STATE"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerInfo_SENSOR_CONTROL_MODE"));
		Assert.Equal("mm-fx-0-button", page.soundButton.target.spriteName);
		Assert.Equal("mm-music-0-button", page.musicButton.target.spriteName);
		Assert.Equal("mm-controls-button-tilt", page.controlButton.target.spriteName);

		Tap("SoundBtn");
		Tap("MusicBtn");
		Assert.Equal(clicks + 1, fx.oneShots.Count);
		Assert.True(AudioManager.Instance.audioSourceBG.isPlaying);
		Assert.Equal("mm-fx-1-button", page.soundButton.target.spriteName);
		Assert.Equal("mm-music-1-button", page.musicButton.target.spriteName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LanguageButtonMovesToTheNextLanguageAndTheLabelsFollow()
	{
		// LanguageID 10 is seeded. Each tap advances the ID by one, 10 to 11, and past 11 it wraps
		// to 0, where the Language string is saved as English.
		PlayerPrefs.SetInt("LanguageID", 10);
		PlayerPrefs.SetString("Language", "Chinese");
		MainPage page = StartMenu();
		Tap("optionBtn");
		UILabel facebook = page.loginFacebookTitleLabel;
		Assert.Equal("简体中文", page.LanguageLabel.text);
		Assert.Equal("登录", facebook.text);

		Tap("LanguageBtn");
		Assert.Equal("繁體中文", page.LanguageLabel.text);
		Assert.Equal("登入", facebook.text);
		Assert.Equal(11, PlayerPrefs.GetInt("LanguageID"));

		Tap("LanguageBtn");
		Assert.Equal("English", page.LanguageLabel.text);
		Assert.Equal("Login", facebook.text);
		Assert.Equal(0, PlayerPrefs.GetInt("LanguageID"));
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ProfileButtonShowsTheSeventeenStatistics()
	{
		// Sixteen int keys plus the float under prf run feed seventeen labels. Accuracy is
		// derived: 30 bad of 200 eaten is 15%, shown as 85%. prf seconds 119 shows as 1 whole
		// minute, not 2. 1234.56 shows one decimal, 1234.6. prf candy bad has no label of its own.
		string[] keys = { "prf candy", "prf candy bad", "prf candy power", "prf total score", "prf combos", "prf double",
			"prf triple", "prf supper", "prf game", "prf seconds", "prf out tongue", "prf heart", "prf piranha",
			"prf spider", "prf rock", "prf lady" };
		int[] values = { 200, 30, 12, 45000, 7, 5, 3, 1, 9, 119, 300, 14, 4, 6, 8, 2 };
		for (int i = 0; i < keys.Length; i++) PlayerPrefs.SetInt(keys[i], values[i]);
		PlayerPrefs.SetFloat("prf run", 1234.56f);
		MainPage page = StartMenu();

		Tap("profileBtn");
		UILabel[] labels = { page.candiesEatenLabel, page.candiesAccuracyLabel, page.powerUpCandiesLabel, page.totalScoredLabel,
			page.combosLabel, page.doubleMealsLabel, page.tripleMealsLabel, page.superMealsLabel, page.gamesPlayedLabel,
			page.minutesPlayedLabel, page.metersRanLabel, page.tongueOutLabel, page.heartsLostLabel, page.piranhasDodgedLabel,
			page.spidersAvoidedLabel, page.rocksDodgedLabel, page.ladybugsChewedLabel };
		Assert.Equal(new[] { "200", "85%", "12", "45000", "7", "5", "3", "1", "9", "1", "1234.6", "300", "14", "4", "6", "8", "2" },
			Array.ConvertAll(labels, l => l.text));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MenuButtonsSwitchThePanelsOpenTheAddressesAndEscapeQuits()
	{
		MainPage page = StartMenu();
		// The menu panel is found by name under leftViews, so the test can watch it hide and come
		// back.
		GameObject menu = page.leftViews.transform.Find("Menu").gameObject;

		Tap("optionBtn");
		Assert.True(page.optionView.activeSelf);
		Assert.False(menu.activeSelf);
		Assert.True(page.menuLeftView.GetComponent<Animation>().isPlaying);
		Tap("TermsOfUseBtn");
		Tap("PrivacyBtn");
		Tap("profileBtn");
		Assert.True(page.profileView.activeSelf && page.profilePanel.activeSelf);
		Assert.False(page.optionView.activeSelf || page.creditsPanel.activeSelf);
		Tap("helpBtn");
		Assert.True(page.helpView.activeSelf);
		Assert.False(page.profileAndCreditsInfoView.activeSelf);
		Tap("creditBtn");
		Assert.True(page.creditView.activeSelf && page.creditsPanel.activeSelf);
		Assert.False(page.profilePanel.activeSelf);
		// The mission panel is switched off here so the back tap is shown to switch it on again.
		MissionManager.Instance.thePanel.SetActive(false);
		Tap("backBtn");
		Assert.True(menu.activeSelf && MissionManager.Instance.thePanel.activeSelf);
		Assert.False(page.creditView.activeSelf || page.backButton.gameObject.activeSelf);
		Assert.Equal("TOURNAMENT", page.tournamentLabel.text);

		Tap("GiftBtn");
		Tap("LikeBtn");
		Tap("FlowTwitterBtn");
		// Five link buttons are tapped (terms, privacy, gift, like, follow). Five distinct URLs
		// mean each button opens its own address.
		Assert.Equal(5, Application.openedURLs.Distinct().Count());
		Assert.Contains("https://twitter.com/Melvifen", Application.openedURLs);

		Input.PressKey(KeyCode.Escape);
		// Two frames pass after the Escape press before the quit request is checked.
		Host.Step(2);
		Assert.True(Application.quitRequested);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StageSelectsBackLeadsToTheMenu()
	{
		StartMenu();
		Tap("TimeAttackBtn");
		// One step lets the level load finish before the stage root is looked up.
		Host.Step();
		Tap(UnityEngine.Object.FindObjectOfType<StageRootScript>(), "BtnBack");
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PlayButtonsLoadTheirScenesInTheirModes()
	{
		StartMenu();
		Tap("TournamentBtn");
		Host.Step();
		Assert.Equal("TouramentScene", Application.loadedLevelName);
		// Tournament sets modeGame to 1 and the tutorial sets it to 2. Time attack only records
		// isPlayedTimeAttack, checked as 1.
		Assert.Equal(1, GameManager.modeGame);

		// LoadMenu alone is enough here, since the kept objects built by StartMenu survive the
		// scene loads.
		LoadMenu();
		Tap("TimeAttackBtn");
		Host.Step();
		Assert.Equal("StageScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("isPlayedTimeAttack"));

		LoadMenu();
		Tap("optionBtn");
		Tap("TutorialBtn");
		Host.Step();
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(2, GameManager.modeGame);
	}

	[Fact]
	public void FacebookButtonLogsInAndOutAndItsLabelFollows()
	{
		MainPage page = StartMenu();
		Tap("optionBtn");
		UILabel label = page.loginFacebookTitleLabel;
		Assert.Equal("登入", label.text);

		// The first tap logs in, switches the label and credits 30 diamonds; the second tap logs
		// out and restores the label.
		Tap("FacebookBtn");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("登出", label.text);
		Assert.Equal(30, PlayerPrefs.GetInt("PlayerInfo_DIAMOND"));

		Tap("FacebookBtn");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("登入", label.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChallengeTabShowsTheMissionsWithTheRoundsProgressAndPromotionTheNextLevel()
	{
		// In each saved mission string, the fourth field is the target (40), the fifth the coins
		// (120) and the sixth the experience (30), as the expected labels show. 40 target minus 15
		// candies gives 25 left. The coin mission already has 200 of 200, so its status is true
		// and its text has no left part.
		PlayerPrefs.SetString("mission1", "2,1,False,40,120,30,0");
		PlayerPrefs.SetString("mission2", "2,9,False,200,150,40,0");
		PlayerPrefs.SetString("mission3", "3,15,False,50,90,20,0");
		StatisticModel.INSTANCE.AddAmount(15, STCountType.COUNT_CANDIES);
		StatisticModel.INSTANCE.AddAmount(200, STCountType.COUNT_COINS);
		StartMenu();
		MissionManager missions = MissionManager.Instance;

		TapListener(missions.challenge);
		Assert.Equal(new[] { "Eat 40 candies\n(25 left)", "Collect 200 coins\n", "Shoot your tongue 50 times in one game\n" },
			Array.ConvertAll(missions.missionLabel, l => l.text));
		Assert.Equal(new[] { "30", "40", "20" }, Array.ConvertAll(missions.expLab, l => l.text));
		Assert.Equal(new[] { "120", "150", "90" }, Array.ConvertAll(missions.coinLab, l => l.text));
		Assert.True(MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[1].status);
		Assert.False(MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[0].status);

		TapListener(missions.promotion);
		Assert.True(missions.promotionPanel.activeSelf);
		Assert.False(missions.challengePanel.activeSelf);
		Assert.Equal("2", missions.levelLab.text);
		Assert.Equal("400", missions.coinLab_LVP.text);
		Assert.Equal("1", missions.diaLab_LVP.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DailyLoginPaysDayOneAndStaysOpenThenTheNextDayDayTwo()
	{
		// Launched as the start does: the first scene with the kept objects goes to the menu.
		PlayerPrefs.SetInt("begin game", 1);
		// BuildFirstScene plus five steps lets the first scene hand over to MainMenu. Day one pays
		// 500 coins and its panel stays open.
		GameScenes.Register();
		GameScenes.BuildFirstScene();
		Host.Step(5);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerInfo_COIN"));
		Assert.Equal("1", DailyMission.Instance.DaysLab.text);
		Assert.True(DailyMission.Instance.AllPanels.activeSelf);

		// Setting the saved day to yesterday makes the next load a consecutive day: day 2 pays 5
		// diamonds.
		PlayerPrefs.SetString("ABRANDNEWDAY", DateTime.Now.AddDays(-1).ToString());
		LoadMenu();
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerInfo_DIAMOND"));
		Assert.Equal("2", DailyMission.Instance.DaysLab.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FacebookTestDebugKeysDoWhatItsUpdateSays()
	{
		StartMenu();
		FacebookAPI.Instance.DoInit();

		Press(KeyCode.A);
		Assert.Equal(10, DataBase.Instance.missionValue.activePoint);
		Press(KeyCode.H);
		Assert.Equal(105, PlayerPrefs.GetInt("PlayerInfo_HEART"));
		Press(KeyCode.C);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerInfo_HEART"));
		Press(KeyCode.Q);
		Assert.Equal("500", FB.PostedForms[0]["score"]);
		Press(KeyCode.Space);
		Assert.False(PlayerPrefs.HasKey("PlayerInfo_HEART"));
		Assert.Empty(Host.Exceptions);
	}

	// ---- the rules they rest on ---------------------------------------------------------

	[Fact]
	public void MissedDayStartsOverAtDayOneAndASecondLaunchTheSameDayPaysNothing()
	{
		// The same day of the month a year ago: a gap, not the same day.
		PlayerPrefs.SetString("ABRANDNEWDAY", DateTime.Now.AddYears(-1).ToString());
		// With the last day a year back, reward 3 is dropped to 1 and day one's 500 coins are
		// paid. A second load that day leaves coins at 500.
		PlayerPrefs.SetInt("CURRENTREWARD", 3);
		StartMenu();
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerInfo_COIN"));
		Assert.Equal(1, PlayerPrefs.GetInt("CURRENTREWARD"));

		LoadMenu();
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerInfo_COIN"));
		Assert.Equal("1", DailyMission.Instance.DaysLab.text);
	}

	[Fact]
	public void ANewDayResetsTheDailyTasksOnceNotOnEveryLaunch()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		DataBase.Instance.missionValue.HundredCandys = 60;
		DataBase.Instance.SaveMissionValues();
		PlayerPrefs.SetString("DATE", DateTime.Now.AddDays(-1).ToString());

		// A relaunch with DATE one day back resets the tasks and stamps today's date. Only the
		// date part is compared, so the time of day cannot fail it.
		Relaunch();
		Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("DATE")).Date);
		DataBase.Instance.missionValue.HundredCandys = 30;
		DataBase.Instance.SaveMissionValues();
		// Same date, so this relaunch keeps the 30 saved just before, shown as 30/100.
		Relaunch();
		LoadMenu();
		Assert.Equal("30/100", MissionManager.Instance.hundredCandyLab.text);

		// A date a year back counts as a new day too, and the count returns to 0.
		PlayerPrefs.SetString("DATE", DateTime.Now.AddYears(-1).ToString());
		Relaunch();
		Assert.Equal(0, DataBase.Instance.missionValue.HundredCandys);
	}

	[Fact]
	public void AFinishedDailyTaskPaysFiveActivityPointsOnce()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		// 104 candies shows capped at 100/100, and 3 of 5 double meals. Across two loads the
		// reward view still shows 5 points, not 10, and the saved MISSIONVALUES string holds 5.
		DataBase.Instance.missionValue.HundredCandys = 104;
		DataBase.Instance.missionValue.DoubleMealFiveTime = 3;
		LoadMenu();
		MissionManager missions = MissionManager.Instance;
		Assert.Equal("100/100", missions.hundredCandyLab.text);
		Assert.Equal("3/5", missions.DoubleMeals_5Lab.text);

		LoadMenu();
		TapListener(MissionManager.Instance.rewardBtn);
		Assert.Equal("5", MissionManager.Instance.activePointLab.text);
		Assert.Contains("\"activePoint\":5", PlayerPrefs.GetString("MISSIONVALUES"));
	}

	[Fact]
	public void RewardButtonsTradeActivityPointsAndDoNothingWhenShort()
	{
		StartMenu();
		int coins = PlayerPrefs.GetInt("PlayerInfo_COIN");
		// With 25 points, 20P costs 20, pays 5 diamonds and leaves 5. 10P then needs 10, so it
		// does nothing and coins stay the same.
		DataBase.Instance.missionValue.activePoint = 25;
		TapListener(MissionManager.Instance.rewardBtn);
		Assert.Equal("25", MissionManager.Instance.activePointLab.text);

		Tap("20P");
		Tap("10P");
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerInfo_DIAMOND"));
		Assert.Equal(coins, PlayerPrefs.GetInt("PlayerInfo_COIN"));
		Assert.Equal("5", MissionManager.Instance.activePointLab.text);
	}

	[Fact]
	public void RoundDataKeepsThePlistsDecimalPointsUnderADecimalCommaCulture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE uses a decimal comma, so plist values like 1.4 would come out wrong if read with
		// the current culture. The finally block restores the culture for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// Read as GameManager starts time-attack stage 2 and an endless round; the plist holds these.
			StageModel stage = GameDataModel.INSTANCE.mStageModelList[1];
			System.Xml.XmlDocument data = GameDataModel.INSTANCE.xmlDoc;
			LevelModel level = new LevelModel("1", data);
			ObstacleSetItem spider = new ObtaclesSetList(stage.mObstacle[0].setMode, data).obstacleList[0];
			Assert.Equal(new[] { 1.4f, 0.7f, 8f }, new[] { stage.delayBetweenSets, stage.slowMotionRate, stage.mObstacle[0].timeDelay });
			Assert.Equal(new[] { 1.5f, 0.7f, 12f, 4f }, new[] { level.candyFireDelay, level.slowMotionRate, level.obstacleFireDelay, level.powerCandies });
			Assert.Equal(new[] { 0.5f, 0.4f }, new[] { spider.positionXPercent, spider.positionXPercentRandom });
			Assert.Equal(0.4f, new CandySetList(stage.mCandySet[0], data).candyList[0].delay);
			Assert.Equal(1f, GameDataModel.INSTANCE.candyUpgradeList[0].candyUpgradeList[0].chanceMultiplier);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	// ---- helpers ------------------------------------------------------------------------

	/// <summary>The app started again with what it saved: the kept DataBase wakes anew.</summary>
	static void Relaunch()
	{
		// DestroyImmediate removes the old instance at once rather than at frame end, so only the
		// new DataBase is left to read the saved state.
		UnityEngine.Object.DestroyImmediate(DataBase.Instance.gameObject);
		GameScenes.Make<DataBase>("DataBase");
	}

	static MainPage StartMenu()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		return LoadMenu();
	}

	static MainPage LoadMenu()
	{
		Application.LoadLevel("MainMenu");
		// Two steps let the load and the menu's start code run before MainPage is looked up.
		Host.Step(2);
		return UnityEngine.Object.FindObjectOfType<MainPage>();
	}

	static void Tap(string button)
	{
		// GameObject.Find returns only active objects, so a hidden button makes this throw. Unlike
		// the base Tap, it does not check visibility first.
		GameObject.Find(button).SendMessage("OnClick");
	}

	static void TapListener(UIEventListener listener)
	{
		listener.gameObject.SendMessage("OnClick");
	}

	static void Press(KeyCode key)
	{
		Input.PressKey(key);
		// One step lets Update see the pressed key.
		Host.Step();
	}
}
