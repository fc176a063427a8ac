/*
 * Tests the shop scene ("TouramentScene") and the status bar. They cover tab contents built from
 * LevelConfig and saved PlayerPrefs states, candy upgrades and unlocks, chameleon and place
 * purchases, the special items, the free gift and heart timers, and navigation back to the menu.
 * OpenShop loads the scene and OpenTab switches to a tab. A purchase taps an item's buy button and
 * then the popup's BtnBuy through TapPopup. Saved states use keys made of the item script name and
 * index, such as "CandyItemScript_2_State".
 */
using System;
using UnityEngine;
using Xunit;
using Info = PlayerInfo.InfoType;
using Object = UnityEngine.Object;

public class ShopTests : GameTest
{
	/// <summary>
	/// Loaded once for the class. The tests read their expected item counts and prices from it
	/// instead of fixed numbers.
	/// </summary>
	static readonly LevelConfig Config = Resources.Load<LevelConfig>("GameAssets/LevelConfig");

	/// <summary>
	/// Unlike the play tests, no scenes are removed here, so later loads of "MainMenu" or
	/// "MainGame" still happen.
	/// </summary>
	static GlobalInfoHolderScript OpenShop()
	{
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		Application.LoadLevel("TouramentScene");
		Host.Step(2);
		return Object.FindObjectOfType<GlobalInfoHolderScript>();
	}

	/// <summary>Play on the social page opens the saved (candies) tab, where the tab asked for is tapped.</summary>
	static T OpenTab<T>(GlobalInfoHolderScript holder) where T : BaseTabScript
	{
		// On the social page, Play first switches to the tab view. If the tab view is already up,
		// the tab is tapped directly. The frame stepped in between lets the tab object be found.
		if (holder.SocialContainer.activeSelf) Tap(holder.BtnPlay);
		Host.Step();
		T tab = Object.FindObjectOfType<T>();
		Tap(tab.gameObject);
		Host.Step(2);
		return tab;
	}

	static void TapPopup(string button)
	{
		// Taps a named child of the one open popup. With no popup, FindObjectOfType returns null
		// and the call throws.
		Tap(Object.FindObjectOfType<PopupUnlockItemScript>().transform.Find(button).gameObject);
	}

	static T Item<T>(string name) where T : Component
	{
		// GameObject.Find only returns active objects, so an item must be shown on the current tab
		// to be found.
		return GameObject.Find(name).GetComponent<T>();
	}

	static int Get(Info type)
	{
		return PlayerInfo.INSTANCE.GetInfo(type);
	}

	static void Set(Info type, int value)
	{
		PlayerInfo.INSTANCE.SetInfo(type, value);
	}

	static bool DialogShown(string name)
	{
		// True only while an active object of that name exists, which means the dialog is showing.
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void ShopOpensOnSocialAndEachTabShowsItsItemsWithTheirSavedState()
	{
		// Seeds candy 2 at upgrade level 3 in state BUY, and chameleon 3 in state SELECT, before
		// the scene reads them.
		PlayerPrefs.SetInt("CandyItemScript_2_UpgradeLevel", 3);
		PlayerPrefs.SetString("CandyItemScript_2_State", "BUY");
		PlayerPrefs.SetString("ChameleonItemScript_3_State", "SELECT");
		GlobalInfoHolderScript holder = OpenShop();
		Assert.True(holder.SocialContainer.activeSelf);
		Assert.False(holder.TabContainer.activeSelf);

		CandiesTabScript candies = OpenTab<CandiesTabScript>(holder);
		Assert.False(holder.SocialContainer.activeSelf);
		Assert.Equal(Config.CandyShopInfos.Length, candies.Items.transform.childCount);
		CandyItemScript upgraded = Item<CandyItemScript>("CandyItem2");
		// The shown price is the entry after the saved level. For level 3 it is LevelInfos[4].
		Assert.Equal("prima-shop-upgraded-bar-3", upgraded.mProgressBar.spriteName);
		Assert.Equal(Config.CandyShopInfos[2].LevelInfos[4].Price.ToString(), upgraded.mBuyMoneyNumber.text);
		// CandyItem1 has no saved state, so it shows its unlock GUI.
		Assert.True(Item<CandyItemScript>("CandyItem1").mUnlockGUI.activeSelf);

		ChameleonsTabScript chameleons = OpenTab<ChameleonsTabScript>(holder);
		Assert.False(candies.Items.activeSelf);
		// The open tab's sprite is drawn at depth 2 and the closed tab's at 0.
		Assert.Equal(2, chameleons.GetComponentInChildren<UISprite>().depth);
		Assert.Equal(0, candies.GetComponentInChildren<UISprite>().depth);
		// With no saved state, ChameleonItem0 shows as selected with only its select GUI.
		// Chameleon 3 shows "Select" from its seeded state, and chameleon 1 is still locked.
		ChameleonItemScript selected = Item<ChameleonItemScript>("ChameleonItem0");
		Assert.Equal(Localization.Localize("Selected"), selected.mSelectLabel.text);
		Assert.True(selected.mSelectGUIContainer.activeSelf);
		Assert.False(selected.mBuyGUIContainer.activeSelf || selected.mUnlockGUIContainer.activeSelf);
		Assert.Equal(Localization.Localize("Select"), Item<ChameleonItemScript>("ChameleonItem3").mSelectLabel.text);
		Assert.True(Item<ChameleonItemScript>("ChameleonItem1").mUnlockGUIContainer.activeSelf);

		PlacesTabScript places = OpenTab<PlacesTabScript>(holder);
		Assert.Equal(Config.PlaceShopInfos.Length, places.Items.transform.childCount);
		Assert.Equal(Localization.Localize("Selected"), Item<PlaceItemScript>("PlaceItem0").mSelectLabel.text);

		SpecialTabScript specials = OpenTab<SpecialTabScript>(holder);
		Assert.Equal(5, specials.Items.transform.childCount);
		Assert.Equal("3", Item<SpecialItemScript>("SpecialItem1").mBuyMoneyNumber.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CandyUpgradeChargesTheNextLevelsPriceOrAsksForCoins()
	{
		// The first upgrade costs LevelInfos[2]. With 100 coins to spare, the buy leaves exactly
		// 100 and saves level 2. The next price then becomes LevelInfos[3].
		int price = Config.CandyShopInfos[0].LevelInfos[2].Price;
		Set(Info.COIN, price + 100);
		OpenTab<CandiesTabScript>(OpenShop());
		CandyItemScript candy = Item<CandyItemScript>("CandyItem0");

		Tap(candy.mBtnBuy.gameObject);
		Assert.Equal(price.ToString(), Object.FindObjectOfType<PopupUnlockItemScript>().PriceLabel.text);
		TapPopup("BtnBuy");
		Assert.Equal(100, Get(Info.COIN));
		Assert.Equal(2, PlayerPrefs.GetInt("CandyItemScript_0_UpgradeLevel"));
		Assert.Equal("prima-shop-upgraded-bar-2", candy.mProgressBar.spriteName);
		Assert.Equal(Config.CandyShopInfos[0].LevelInfos[3].Price.ToString(), candy.mBuyMoneyNumber.text);

		// The test expects LevelInfos[3] to cost more than the 100 coins left. The coin dialog
		// opens and neither the coins nor the level change.
		Tap(candy.mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		Assert.Equal(100, Get(Info.COIN));
		Assert.Equal(2, PlayerPrefs.GetInt("CandyItemScript_0_UpgradeLevel"));
		Assert.True(DialogShown("CoinDialogView"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LastCandyUpgradeIsPaidInDiamondsAndEndsTheUpgrades()
	{
		PlayerPrefs.SetInt("CandyItemScript_0_UpgradeLevel", 5);
		PlayerPrefs.SetString("CandyItemScript_0_State", "BUY");
		// From level 5 the last upgrade is LevelInfos[6], paid in diamonds. One diamond short
		// opens the diamond dialog, and the 100000 coins are not used instead.
		LevelInfo last = Config.CandyShopInfos[0].LevelInfos[6];
		Set(Info.DIAMOND, last.Price - 1);
		Set(Info.COIN, 100000);
		OpenTab<CandiesTabScript>(OpenShop());
		CandyItemScript candy = Item<CandyItemScript>("CandyItem0");

		Tap(candy.mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		Assert.True(DialogShown("DiamondDialogView"));
		Assert.Equal(last.Price - 1, Get(Info.DIAMOND));
		Assert.Equal(100000, Get(Info.COIN));

		// The exact price leaves 0 diamonds, saves level 6 and moves the candy to state SELECT.
		Set(Info.DIAMOND, last.Price);
		Tap(candy.mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		Assert.Equal(0, Get(Info.DIAMOND));
		Assert.Equal(6, PlayerPrefs.GetInt("CandyItemScript_0_UpgradeLevel"));
		Assert.Equal("SELECT", PlayerPrefs.GetString("CandyItemScript_0_State"));
		Assert.Equal("prima-shop-upgraded-bar-6", candy.mProgressBar.spriteName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedCandyIsUnlockedForItsDiamondsAndTheShopReopensOnTheCandies()
	{
		Set(Info.DIAMOND, 500);
		OpenTab<CandiesTabScript>(OpenShop());
		CandyItemScript locked = Item<CandyItemScript>("CandyItem1");
		// The unlock price is read from the item's own label.
		int price = int.Parse(locked.mPrice.text);

		Tap(locked.mUnlockGUI);
		PopupUnlockItemScript popup = Object.FindObjectOfType<PopupUnlockItemScript>();
		Assert.True(popup.CandyUnlockGUI.activeSelf);
		Tap(popup.CandyUnlockedBtn);
		// After the unlock the scene reloads within these frames. It opens on the candies tab,
		// where the item now shows its buy GUI.
		Host.Step(3);

		Assert.Equal(500 - price, Get(Info.DIAMOND));
		Assert.Equal("BUY", PlayerPrefs.GetString("CandyItemScript_1_State"));
		Assert.Equal("TouramentScene", Application.loadedLevelName);
		Assert.True(Item<CandyItemScript>("CandyItem1").mBuyGUIContainer.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CandyUnlockWithTooFewDiamondsChargesNothing()
	{
		Set(Info.DIAMOND, 10);
		OpenTab<CandiesTabScript>(OpenShop());
		CandyItemScript locked = Item<CandyItemScript>("CandyItem1");

		Tap(locked.mUnlockGUI);
		Tap(Object.FindObjectOfType<PopupUnlockItemScript>().CandyUnlockedBtn);
		Host.Step(3);

		// Too few diamonds charge nothing and save state UNLOCK. The item object is not destroyed,
		// so the scene did not reload, and the popup is closed.
		Assert.Equal(10, Get(Info.DIAMOND));
		Assert.Equal("UNLOCK", PlayerPrefs.GetString("CandyItemScript_1_State"));
		Assert.True(locked);
		Assert.Null(Object.FindObjectOfType<PopupUnlockItemScript>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BuyingAChameleonChargesItSelectsItAndMakesItTheRoundsSkin()
	{
		// The player level is set to exactly what chameleon 4 needs, and coins to its price plus
		// 1.
		ChameleonShopInfo info = Config.ChameleonShopInfos[4];
		Set(Info.LEVEL, info.characterLevel);
		Set(Info.COIN, info.GetPrice() + 1);
		OpenTab<ChameleonsTabScript>(OpenShop());

		Tap(Item<ChameleonItemScript>("ChameleonItem4").mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		// The buy leaves 1 coin and selects chameleon 4. Chameleon 0, the one selected before,
		// drops back to SELECT, and the round's skin key becomes "level".
		Assert.Equal(1, Get(Info.COIN));
		Assert.Equal("SELECTED", PlayerPrefs.GetString("ChameleonItemScript_4_State"));
		Assert.Equal("SELECT", PlayerPrefs.GetString("ChameleonItemScript_0_State"));
		Assert.Equal(4, PlayerPrefs.GetInt("SELECTED_CHAMELEON_KEY"));
		Assert.Equal("level", PlayerPrefs.GetString("kKeySkinSelected"));

		// Chameleon 0 is already owned, so its button costs nothing. It switches the selection
		// back to 0 and the skin to "green".
		Tap(Item<ChameleonItemScript>("ChameleonItem0").mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		Assert.Equal(1, Get(Info.COIN));
		Assert.Equal(0, PlayerPrefs.GetInt("SELECTED_CHAMELEON_KEY"));
		Assert.Equal("green", PlayerPrefs.GetString("kKeySkinSelected"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EachBoughtChameleonRaisesTheXpAndCoinShareByTheSameStep()
	{
		Set(Info.LEVEL, Config.ChameleonShopInfos[4].characterLevel);
		// Coins are exactly the two prices together, so both buys succeed and leave 0.
		Set(Info.COIN, Config.ChameleonShopInfos[3].GetPrice() + Config.ChameleonShopInfos[4].GetPrice());
		OpenTab<ChameleonsTabScript>(OpenShop());
		float before = PlayerPrefs.GetFloat("Xp_and_Coins");

		Tap(Item<ChameleonItemScript>("ChameleonItem3").mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		float first = PlayerPrefs.GetFloat("Xp_and_Coins");
		Tap(Item<ChameleonItemScript>("ChameleonItem4").mBtnBuy.gameObject);
		TapPopup("BtnBuy");

		Assert.Equal(0, Get(Info.COIN));
		Assert.True(first > before);
		// Each buy raises "Xp_and_Coins" by the same amount, compared to 4 decimal places.
		Assert.Equal(first - before, PlayerPrefs.GetFloat("Xp_and_Coins") - first, 4);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedChameleonIsBoughtEarlyForDiamondsAndAPlaceAsksForCoinsOrIsSelected()
	{
		// Diamonds are exactly chameleon 1's unlock price, parsed from its string. Buying it
		// before its level spends them all and sets the skin "tongue".
		Set(Info.DIAMOND, int.Parse(Config.ChameleonShopInfos[1].priceUnlock));
		Set(Info.COIN, 100);
		PlayerPrefs.SetString("PlaceItemScript_2_State", "SELECT");
		GlobalInfoHolderScript holder = OpenShop();
		OpenTab<ChameleonsTabScript>(holder);
		Tap(Item<ChameleonItemScript>("ChameleonItem1").mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		Assert.Equal(0, Get(Info.DIAMOND));
		Assert.Equal("tongue", PlayerPrefs.GetString("kKeySkinSelected"));

		// The player has place 1's level but only 100 coins. The coin dialog opens, coins stay at
		// 100 and the state stays BUY.
		Set(Info.LEVEL, Config.PlaceShopInfos[1].characterLevel);
		OpenTab<PlacesTabScript>(holder);
		Tap(Item<PlaceItemScript>("PlaceItem1").mBtnBuy.gameObject);
		TapPopup("BtnBuy");
		Assert.True(DialogShown("CoinDialogView"));
		Assert.Equal(100, Get(Info.COIN));
		Assert.Equal("BUY", PlayerPrefs.GetString("PlaceItemScript_1_State"));

		// Place 2 is seeded as SELECT, so its button selects it at once without a popup. Place 0
		// drops back to SELECT.
		Tap(Item<PlaceItemScript>("PlaceItem2").mBtnBuy.gameObject);
		Assert.Equal(2, PlayerPrefs.GetInt("SELECTED_PLACE_KEY"));
		Assert.Equal("SELECT", PlayerPrefs.GetString("PlaceItemScript_0_State"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void XpBonusBoughtWithDiamondsRaisesTheRoundsXpUntilItExpires()
	{
		Set(Info.DIAMOND, 10);
		OpenTab<SpecialTabScript>(OpenShop());
		SpecialItemScript bonus = Item<SpecialItemScript>("SpecialItem1");
		// The buy goes through without a popup. It charges the price on the item's label and shows
		// the success panel.
		Tap(bonus.BtnBuy.gameObject);
		Assert.Equal(10 - int.Parse(bonus.mBuyMoneyNumber.text), Get(Info.DIAMOND));
		Assert.True(UniversalBarManager.INSTANCE.xpBonusSucessPanel.activeSelf);

		int before = PlayerInfo.INSTANCE.LevelExp;
		// With zero score and level, the experience gained with the bonus is compared with the
		// gain once it has ended.
		LevelExpCalculator.INSTANCE.FinishGameWithEndlessLevel(0, 0);
		int withBonus = PlayerInfo.INSTANCE.LevelExp - before;
		// "XPBONUSDATAS" holds the bonus end time as a DateTime string. Setting it one second in
		// the past ends the bonus, and the gain falls back to GetExpForEndlessLevelAchieved(0).
		PlayerPrefs.SetString("XPBONUSDATAS", DateTime.Now.AddSeconds(-1).ToString());
		before = PlayerInfo.INSTANCE.LevelExp;
		LevelExpCalculator.INSTANCE.FinishGameWithEndlessLevel(0, 0);
		int expired = PlayerInfo.INSTANCE.LevelExp - before;

		Assert.Equal(LevelExpCalculator.INSTANCE.GetExpForEndlessLevelAchieved(0), expired);
		Assert.True(withBonus > expired);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SpecialsGrantNothingWithoutTheirDiamondsOrAPayment()
	{
		Set(Info.DIAMOND, 20);
		OpenTab<SpecialTabScript>(OpenShop());
		// Ten frames pass before the checks. Neither tap changes the diamonds, starts the XP bonus
		// or turns on unlimited hearts.
		Tap(Item<SpecialItemScript>("SpecialItem4").BtnBuy.gameObject);
		Tap(Item<SpecialItemScript>("SpecialItem0").BtnBuy.gameObject);
		Host.Step(10);

		Assert.Equal(20, Get(Info.DIAMOND));
		Assert.False(PlayerPrefs.HasKey("XPBONUSDATAS"));
		Assert.False(PlayerInfo.INSTANCE.IsUnlimitedHeartMode());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FreeGiftWaitsSixHoursThenCreditsTheDrawnGiftAndStartsAgain()
	{
		// The rest time is 6 h and the save was 1 h 1 s ago. That leaves 21600 − 3601 = 17999 s,
		// or 4h 59m 59s, so the label starts "4h 59m" and the gift button is off.
		PlayerPrefs.SetString("CountDownTimer_FreeGift_LastSavedDate", DateTime.Now.AddHours(-1).AddSeconds(-1).ToString());
		PlayerPrefs.SetFloat("CountDownTimer_FreeGift_LastRestTime", 6 * 3600f);
		OpenShop();
		FreeGiftScript gift = Object.FindObjectOfType<FreeGiftScript>();
		Assert.False(gift.BtnCollectGift.isEnabled);
		Assert.False(gift.AvailabelMode.activeSelf);
		Assert.StartsWith("4h 59m", gift.TimeLabel.text);

		// The saved date moves back seven hours while the host is paused. On resume that passes
		// the six-hour rest, so the gift becomes available.
		Host.Pause(true);
		PlayerPrefs.SetString("CountDownTimer_FreeGift_LastSavedDate", DateTime.Now.AddHours(-7).ToString());
		Host.Pause(false);
		Assert.True(gift.BtnCollectGift.isEnabled);
		Assert.True(gift.AvailabelMode.activeSelf);

		// The gift's currency is taken from its icon, and its amount from its label, so any drawn
		// gift can be checked.
		Info currency = gift.GiftCurrencyType.spriteName == "prima-shop-price-coin" ? Info.COIN : Info.DIAMOND;
		int before = Get(currency);
		Tap(gift.BtnCollectGift.gameObject);
		Assert.Equal(before + int.Parse(gift.GiftAmount.text), Get(currency));
		// Collecting turns the button off and shows the countdown again.
		Assert.False(gift.BtnCollectGift.isEnabled);
		Assert.True(gift.CountDownMode.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HeartsRefillOneEveryTwelveMinutesWhileClosedAndTheBarShowsThePlayer()
	{
		Set(Info.HEART, 1);
		Set(Info.COIN, 1234);
		Set(Info.DIAMOND, 56);
		Set(Info.LEVEL, 3);
		PlayerInfo.INSTANCE.LevelExp = 1000;
		// The last save was 25 min (1500 s) ago, with a 720 s rest. Hearts come back at 720 s and
		// 1440 s, so 1 becomes 3, with 60 s used of the next 720. That leaves about 660 s, and the
		// range allows for the seconds the test takes.
		PlayerPrefs.SetString("CountDownTimer_HeartIncreaser_LastSavedDate", DateTime.Now.AddMinutes(-25).ToString());
		PlayerPrefs.SetFloat("CountDownTimer_HeartIncreaser_LastRestTime", 720f);
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		Host.Step();
		StatusBarScript bar = Object.FindObjectOfType<StatusBarScript>();

		Assert.Equal(3, Get(Info.HEART));
		// The heart view's children are named by number, and only those up to the heart count are
		// active.
		foreach (Transform heart in bar.heartView.transform)
			Assert.Equal(int.Parse(heart.name) <= 3, heart.gameObject.activeSelf);
		int rest = bar.TIMER.GetRestTimeSecs();
		Assert.InRange(rest, 655, 660);
		// The timer label is mm:ss, so 658 s shows "10:58".
		Assert.Equal(string.Format("{0:00}:{1:00}", rest / 60, rest % 60), bar.StatusBarHeartTimerLabel.text);
		Assert.Equal("1234", bar.StatusBarCoinLabel.text);
		Assert.Equal("56", bar.StatusBarDiamondLabel.text);
		Assert.Equal("3", bar.StatusBarStarLabel.text);
		Assert.Equal(LevelExpCalculator.INSTANCE.CurrentExperiencePercentageInteger() + "%", bar.StatusBarProgressLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HeartRefillStopsAtFive()
	{
		Set(Info.HEART, 4);
		// An hour allows five refills from 4 hearts, but the count stops at 5. The label reads
		// "Max" and the timer is stopped.
		PlayerPrefs.SetString("CountDownTimer_HeartIncreaser_LastSavedDate", DateTime.Now.AddHours(-1).ToString());
		PlayerPrefs.SetFloat("CountDownTimer_HeartIncreaser_LastRestTime", 720f);
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		Host.Step();
		StatusBarScript bar = Object.FindObjectOfType<StatusBarScript>();

		Assert.Equal(5, Get(Info.HEART));
		Assert.Equal("Max", bar.StatusBarHeartTimerLabel.text);
		Assert.False(bar.TIMER.GetTimerState());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FlyingObjectReachesItsCallbackAfterItsTweens()
	{
		Host.Create<AudioManager>("AudioManager");
		FlyingObjectScript flying = Host.Create<FlyingObjectScript>("Flying");
		int calls = 0;
		flying.Fly(Vector3.zero, new Vector3(10, 0, 0), () => calls++);

		// After 1.2 s the object has reached its target but the callback has not run. It runs once
		// within the next 0.5 s, and then the object is inactive.
		Host.Run(1.2f);
		Assert.Equal(0, calls);
		Assert.Equal(new Vector3(10, 0, 0), flying.transform.localPosition);
		Host.Run(0.5f);
		Assert.Equal(1, calls);
		Assert.False(flying.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PlayFromATabSpendsAHeartAndStartsTheRoundAfterTheFlightOrAsksForHearts()
	{
		Set(Info.HEART, 0);
		PlayerPrefs.SetInt("SELECTED_CHAMELEON_KEY", 3);
		GameScenes.Register();
		GameScenes.BuildKeptObjects();
		Application.LoadLevel("MainMenu");
		Host.Step();
		Host.Create<MainMenu>("TournamentBtn").SendMessage("OnClick");
		Host.Step(2);
		GlobalInfoHolderScript holder = Object.FindObjectOfType<GlobalInfoHolderScript>();
		OpenTab<PlacesTabScript>(holder);

		// With no hearts, Play opens the heart dialog and the shop scene stays loaded.
		Tap(holder.BtnPlay);
		Host.Step();
		Assert.True(DialogShown("HeartDialogView"));
		Assert.Equal("TouramentScene", Application.loadedLevelName);

		Set(Info.HEART, 1);
		// With one heart, Play spends it at once and turns off Play's collider. The round loads
		// between 1 s and 2 s later, in mode 1. The seeded chameleon 3 gives the "fast" animation.
		Tap(holder.BtnPlay);
		Assert.Equal(0, Get(Info.HEART));
		Assert.False(holder.BtnPlay.collider.enabled);
		Host.Run(1f);
		Assert.Equal("TouramentScene", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(1, GameManager.modeGame);
		Assert.Equal("fast", Hero.typeAnimation);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BackGoesFromATabToTheSocialPageThenToTheMenu()
	{
		GlobalInfoHolderScript holder = OpenShop();
		OpenTab<ChameleonsTabScript>(holder);

		// The first Back returns from the tabs to the social page in the same scene. The second
		// leaves for the menu.
		Tap(holder.BtnBack);
		Host.Step();
		Assert.True(holder.SocialContainer.activeSelf);
		Assert.False(holder.TabContainer.activeSelf);
		Assert.Equal("TouramentScene", Application.loadedLevelName);
		Tap(holder.BtnBack);
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void XpBonusIsBoughtWithExactlyItsPriceLastsItsHoursAndShowsSuccessOnlyWhenBought()
	{
		OpenTab<SpecialTabScript>(OpenShop());
		// SpecialItem3 is "XP + 30% 24 Hours".
		SpecialItemScript day = Item<SpecialItemScript>("SpecialItem3");
		int price = int.Parse(day.mBuyMoneyNumber.text);
		// One diamond short of the price buys nothing. No success panel shows and no end time is
		// saved.
		Set(Info.DIAMOND, price - 1);
		Tap(day.BtnBuy.gameObject);
		Assert.False(UniversalBarManager.INSTANCE.xpBonusSucessPanel.activeSelf);
		Assert.False(PlayerPrefs.HasKey("XPBONUSDATAS"));

		Set(Info.DIAMOND, price);
		Tap(day.BtnBuy.gameObject);
		Assert.Equal(0, Get(Info.DIAMOND));
		Assert.True(UniversalBarManager.INSTANCE.xpBonusSucessPanel.activeSelf);
		// The saved end time is 24 hours from the tap, with 5 s allowed for the test's own time.
		Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("XPBONUSDATAS")), DateTime.Now.AddHours(24).AddSeconds(-5), DateTime.Now.AddHours(24));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AfterACandyUnlockTheNextVisitOpensOnTheSocialPage()
	{
		Set(Info.DIAMOND, 500);
		GlobalInfoHolderScript holder = OpenShop();
		OpenTab<CandiesTabScript>(holder);
		Tap(Item<CandyItemScript>("CandyItem1").mUnlockGUI);
		Tap(Object.FindObjectOfType<PopupUnlockItemScript>().CandyUnlockedBtn);
		// The scene reloads on the candies tab after the unlock.
		Host.Step(3);
		holder = Object.FindObjectOfType<GlobalInfoHolderScript>();
		Assert.False(holder.SocialContainer.activeSelf);

		Tap(holder.BtnBack);
		Host.Step();
		Tap(holder.BtnBack);
		Host.Step();
		// Back twice reaches the menu. Opening the shop from there shows the social page again, so
		// the candies tab only opens on the reload right after an unlock.
		Tap(GameObject.Find("TournamentBtn"));
		Host.Step(2);
		holder = Object.FindObjectOfType<GlobalInfoHolderScript>();
		Assert.True(holder.SocialContainer.activeSelf);
		Assert.False(holder.TabContainer.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
