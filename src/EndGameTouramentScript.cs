/*
 * Runs the tournament end-of-game screen. On start it pays out skin and mission bonuses, detects a
 * level-up and newly unlocked candies, chameleons and places, and queues one dialog entry for each
 * in listUnlockType. FillDataResult then counts the coin, XP and score labels up from zero, fills
 * the three mission slots and replaces completed missions. After a short delay it flies reward
 * icons and calls ShowDialog, which loads one of two dialog scenes additively the first time, then
 * shows and removes one queued entry per call. Start must run CalculateLevelAndExperience before
 * FillDataResult, because the XP counter's target comes from it.
 */
using System.Collections;
using UnityEngine;

public class EndGameTouramentScript : BaseEndGameScript
{
	public UISprite piranhaSpriteActive;
	public UISprite mettersSpriteActive;
	public UISprite avoidSpiderSpriteActive;

	public UILabel xpIconLabel;
	public UILabel coinIconLabel;

	public UILabel tourementScoreLabel;
	public UILabel tourementScoreBonusLabel;
	public UILabel tourementXpIconLabel;
	public UILabel tourementStarLabel;
	public UILabel tourementCoinsIconLabel;
	public UILabel tourementCoinLabel;

	public UILabel tourementPiranhaLabel;
	public UILabel tourementDetailPiranhaLabel;
	public UILabel tourementCoinPiranhaLabel;
	public UILabel tourementStarPiranhaLabel;

	public UILabel tourementMetersLabel;
	public UILabel tourementDetailMetersLabel;
	public UILabel tourementCoinMetersLabel;
	public UILabel tourementStarMetersLabel;

	public UILabel tourementAvoidSpiderLabel;
	public UILabel tourementDetailAvoidSpiderLabel;
	public UILabel tourementCoinAvoidSpiderLabel;
	public UILabel tourementStarAvoidSpiderLabel;

	/// <summary>
	/// XP counter target, written by CalculateLevelAndExperience and read by FillDataResult.
	/// </summary>
	private int totalXpWithBonus = 0;
	/// <summary>
	/// Set by FillDataResult and cleared by PlaySoundScore as soon as it starts the counting sound,
	/// so each set plays the clip at most once.
	/// </summary>
	private bool _scoreCheck = false;

	/// <summary>
	/// Passed by value into UpdateUI, which advances and stops its own copies, so these fields only
	/// supply the starting values 0 and true.
	/// </summary>
	private int scoreBaseAnimation = 0;
	private int expBaseAnimation = 0;
	private int coinBaseAnimation = 0;
	private bool scoreAnimation = false;
	private bool expAnimation = false;
	private bool coinAnimation = false;

	private bool isShowingCoinIncreaseAnimation;
	private bool isShowingDiamondIncreaseAnimation;

	/// <summary>
	/// Old coin and diamond balances, before the level-up reward, from which FillLevelUpData counts
	/// the status bar labels up.
	/// </summary>
	private int statusBarCoinBase;
	private int statusBarDiamondBase;

	public GameObject mission0, mission1, mission2;

	// Dialogues that don't rely on Unlocked Chameleons should set this flag to false
	public System.Collections.Generic.List<Gift> listGift = new System.Collections.Generic.List<Gift>();
	/// <summary>
	/// Dialog queue filled in Start: a level-up entry first, then candies, chameleons and places.
	/// ShowDialogWithType removes each entry as it is shown.
	/// </summary>
	public System.Collections.Generic.List<UnlockItem> listUnlockType = new System.Collections.Generic.List<UnlockItem>();
	/// <summary>
	/// Set when any chameleon is unlocked this round; ShowDialog uses it to pick which dialog scene
	/// to load.
	/// </summary>
	private bool mHasUnlockedChameleons = false;
	/// <summary>
	/// Keeps ShowDialog from loading the additive dialog scene more than once.
	/// </summary>
	private bool mIsDialogRootLoaded = false;

	public GameObject plusCoins, NewHighScore;
	/// <summary>
	/// Bonus-adjusted score from FillDataResult; it is also the text posted on share.
	/// </summary>
	public int mScore;

	private EndGameDialogAnimator mDialogAnimator; // Don't use this directly. Use GetDialogAnimator().

	protected override void Start()
	{
		base.Start ();

		if (GameManager.isNewRecord) {
			NewHighScore.SetActive (true);
		}

		// The stored counter drives the plus-coins badge, shown while the count is below 3. On
		// first run the key is created with 0 and the badge is shown.
		if (PlayerPrefs.HasKey ("POSTONFACEBOOKTHREETIMES")) {
			if (PlayerPrefs.GetInt ("POSTONFACEBOOKTHREETIMES") < 3) {
				plusCoins.SetActive (true);
			} else {
				plusCoins.SetActive (false);
			}
		} else {
			PlayerPrefs.SetInt ("POSTONFACEBOOKTHREETIMES", 0);
			plusCoins.SetActive (true);
		}

		// Runs first so totalXpWithBonus is ready for FillDataResult and the earned XP has been
		// handed on before LEVEL is read below.
		CalculateLevelAndExperience ();

		PlayerInfo.INSTANCE.RefreshStatusBar ();

		int currentLevel = PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.LEVEL);

		// Check nếu có thêm level mới, mở thêm quà
		if (currentLevel > Mathf.FloorToInt (LevelExpCalculator.INSTANCE.PreviousLevel)) {
			// Kept for FillLevelUpData, which displays and pays out this reward when the level-up
			// dialog appears.
			rewardForLevelUp = LevelExpCalculator.INSTANCE.RewardsForLevelUpCharacterLevel (currentLevel);

			UnlockItem aUnlockItem = new UnlockItem ();
			aUnlockItem.unlockType = UnlockType.LEVEL_UP;
			aUnlockItem.dialogName = "LevelUpDialogView";
			listUnlockType.Add (aUnlockItem);
		}

		// Goi riêng để mở candy mới lúc mới Unlock
		// Nếu mở sẽ chuyển state từ unlock sang buy
		foreach (CandyItemSavedData aCandyItemSavedData in GamePlayConfigs.INSTANCE.CandyItemSavedDatas) {
			// An item qualifies while still in UNLOCK state once the level reaches its
			// characterLevel. Switching it to BUY afterwards stops the same item from qualifying
			// again. The one listed sprite name is never queued.
			if (aCandyItemSavedData.State == "UNLOCK"
			    && aCandyItemSavedData.SprName.NormalSpriteName != "prima-shop-item-candy-5"
			    && currentLevel >= aCandyItemSavedData.ItemInfo.characterLevel) {
				UnlockItem aUnlockItem = new UnlockItem ();
				aUnlockItem.unlockType = UnlockType.CANDY;
				aUnlockItem.dialogName = "UnlockDialogView";
				aUnlockItem.spriteName = aCandyItemSavedData.SprName.NormalSpriteName;
				listUnlockType.Add (aUnlockItem);

				aCandyItemSavedData.State = "BUY";
			}
		}

		// Same rule for chameleons, and any match also makes ShowDialog load the scene with
		// chameleon support.
		foreach (ChameleonSavedData aChameleonSavedData in GamePlayConfigs.INSTANCE.ChameleonSavedDatas) {
			if (aChameleonSavedData.State == "UNLOCK"
			    && currentLevel >= aChameleonSavedData.ItemInfo.characterLevel) {
				UnlockItem aUnlockItem = new UnlockItem ();
				aUnlockItem.unlockType = UnlockType.MELEON;
				aUnlockItem.dialogName = "UnlockDialogView";
				aUnlockItem.spriteName = aChameleonSavedData.SprName.RunAnimationName;
				listUnlockType.Add (aUnlockItem);

				mHasUnlockedChameleons = true;

				aChameleonSavedData.State = "BUY";
			}
		}


		foreach (PlaceItemSavedData aPlaceItemSavedData in GamePlayConfigs.INSTANCE.PlaceItemSavedDatas) {
			if (aPlaceItemSavedData.State == "UNLOCK"
			    && currentLevel >= aPlaceItemSavedData.ItemInfo.characterLevel) {
				UnlockItem aUnlockItem = new UnlockItem ();
				aUnlockItem.unlockType = UnlockType.PLACE;
				aUnlockItem.dialogName = "UnlockDialogView";
				aUnlockItem.spriteName = aPlaceItemSavedData.SprName.NormalSpriteName;
				listUnlockType.Add (aUnlockItem);
				aPlaceItemSavedData.State = "BUY";
			}
		}
				
		// Called after the queue is complete, since StartMissionAnimation, started from here, ends
		// by calling ShowDialog.
		FillDataResult();
	}

	protected override void OnBtnContinueClicked()
	{
		DataBase.Instance.SaveMissionValues ();
		Application.LoadLevel ("TouramentScene");
	}

	// Click file image to share
	void OnBtnShareFBClicked ()
	{
		// When logged in, posts the final score. Otherwise it adds the FacebookAPI and UpdateEvent
		// components if they are missing and defers to the next update event.
		if (FB.IsLoggedIn) {
			FacebookAPI.Instance.Post (mScore.ToString ());
		} else {
			if (!gameObject.GetComponent<FacebookAPI> ()) {
				gameObject.AddComponent<FacebookAPI> ();
			}

			if (!gameObject.GetComponent<UpdateEvent> ()) {
				gameObject.AddComponent<UpdateEvent> ();
			}

			UpdateEvent.OnUpdateEvent += AnaliscIsFBInit;
		}
	}

	private void AnaliscIsFBInit (GameObject e)
	{
		// Unsubscribes first so the handler runs once per subscription. It then logs in if
		// initialisation is done or starts initialisation, and this click posts nothing.
		UpdateEvent.OnUpdateEvent -= AnaliscIsFBInit;
		
		if (FB.IsInitialized) {
			FacebookAPI.Instance.LoginEnter ();
		} else
			FacebookAPI.Instance.DoInit ();
	}

	private void SetEndGameTextScale()
	{
		tourementPiranhaLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);
		tourementDetailPiranhaLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);

		tourementMetersLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);
		tourementDetailMetersLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);

		tourementAvoidSpiderLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);
		tourementDetailAvoidSpiderLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);

		// Language IDs above 6, except 10, get smaller icon labels (24 instead of 40);
		// FillLevelUpData uses the same test.
		if (PlayerInfo.INSTANCE.LanguageID > 6 && PlayerInfo.INSTANCE.LanguageID != 10) {
			xpIconLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);
			coinIconLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);
		} else {
			xpIconLabel.gameObject.transform.localScale = new Vector3 (40, 40, 1);
			coinIconLabel.gameObject.transform.localScale = new Vector3 (40, 40, 1);
		}
	}

	private IEnumerator CreateMissionGroupWithInfo(MissionInfo missionInfo)
	{
		// Incomplete missions do nothing. A completed one plays a sound and yields 0.3 s before
		// changing the mission list, so CreateMissionGroups' loop over that list finishes first,
		// because the coroutine runs synchronously up to its first yield.
		if (missionInfo.status) {
			AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.notification);

			yield return new WaitForSeconds (0.3f);

			string countName = MissionDataV2.INSTANCE.CountTypeStringFromCountType (missionInfo.countType);
			MissionModelCal.INSTANCE.IncreaseAmountCompletedForMissionName (countName);

			// The replacement mission takes the finished mission's slot index, so the same panel
			// animates; an index other than 0, 1 or 2 gets no animation.
			int indexToReplace = MissionModelCal.INSTANCE.RemoveActiveMissionName (countName);
			Debug.Log("Index removed: " + indexToReplace.ToString());
			MissionInfo newMissionInfo = MissionModelCal.INSTANCE.CreateNewMissionInfo();
			MissionModelCal.INSTANCE.AddNewMissionAtIndex(newMissionInfo, indexToReplace);

			switch(indexToReplace)
			{
				case 0:
				{
					ChangeMissionAnimation missionScript = mission0.GetComponent<ChangeMissionAnimation>();
					missionScript.missionIndex = 0;
					missionScript.StartAnimation();
					break;
				}

				case 1:
				{
					ChangeMissionAnimation missionScript = mission1.GetComponent<ChangeMissionAnimation>();
					missionScript.missionIndex = 1;
					missionScript.StartAnimation();
					break;
				}
				
				case 2:
				{
					ChangeMissionAnimation missionScript = mission2.GetComponent<ChangeMissionAnimation>();
					missionScript.missionIndex = 2;
					missionScript.StartAnimation();
					break;
				}
			}
		}
	}

	private void CreateMissionGroups()
	{
		SetEndGameTextScale ();

		// Refreshes the active missions and their completion flags before the slots are filled
		// from them.
		MissionModelCal.INSTANCE.FindOrUpdateActiveMissionNamesAndStatus();

		for (int i = 0; i < MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus().Count; i++) {
			MissionInfo missionInfo = MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[i];

			// Slot i fills the i-th label group and completed marker. A mission past the third
			// gets no labels but still gets its coroutine.
			switch(i)
			{
				case 0:
				{
					tourementPiranhaLabel.text = missionInfo.firstLine;
					tourementDetailPiranhaLabel.text = missionInfo.secondLine;
					tourementCoinPiranhaLabel.text = missionInfo.coins.ToString();
					tourementStarPiranhaLabel.text = missionInfo.xp.ToString();
					if(missionInfo.status)
					{
						piranhaSpriteActive.gameObject.SetActive(true);
					}
					else
					{
						piranhaSpriteActive.gameObject.SetActive(false);
					}
					break;
				}

				case 1:
				{
					tourementMetersLabel.text = missionInfo.firstLine;
					tourementDetailMetersLabel.text = missionInfo.secondLine;
					tourementCoinMetersLabel.text = missionInfo.coins.ToString();
					tourementStarMetersLabel.text = missionInfo.xp.ToString();
					if(missionInfo.status)
					{
						mettersSpriteActive.gameObject.SetActive(true);
					}
					else
					{
						mettersSpriteActive.gameObject.SetActive(false);
					}
					break;
				}
				
				case 2:
				{
					tourementAvoidSpiderLabel.text = missionInfo.firstLine;
					tourementDetailAvoidSpiderLabel.text = missionInfo.secondLine;
					tourementCoinAvoidSpiderLabel.text = missionInfo.coins.ToString();
					tourementStarAvoidSpiderLabel.text = missionInfo.xp.ToString();
					if(missionInfo.status)
					{
						avoidSpiderSpriteActive.gameObject.SetActive(true);
					}
					else
					{
						avoidSpiderSpriteActive.gameObject.SetActive(false);
					}
					break;
				}
			}

			// Started for every mission; the coroutine itself skips incomplete ones.
			StartCoroutine (CreateMissionGroupWithInfo (missionInfo));
		}
	}

	private void CalculateLevelAndExperience()
	{
		float skinBonusPercent = LevelExpCalculator.INSTANCE.GetSkinXPBonusPercent ();
		// Bonus values are fractions: a skin bonus of 0.25 shows as "+25%", and zero shows "XP!".
		float xpBonusPercent = Mathf.RoundToInt (skinBonusPercent * 100);
		if (xpBonusPercent != 0) {
			tourementXpIconLabel.text = string.Format("+{0}%", xpBonusPercent.ToString());
		} else {
			tourementXpIconLabel.text = "XP!";
		}
	
		int xpInLevel = LevelExpCalculator.INSTANCE.GetExpForEndlessLevelAchieved(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL));
		// The skin bonus is taken from the XP before the 1.3 boost below, so 100 XP at 0.25 gives
		// 25 even when the base becomes 130.
		int bonusXp = Mathf.RoundToInt (xpInLevel * skinBonusPercent);
		
		// When BonusMaturity returns false, base XP rises by 30% and is truncated: 101 becomes
		// 131.
		if (!DataBase.Instance.BonusMaturity ()) {
			xpInLevel = (int)(xpInLevel * 1.3f);
		}

		// Displayed total: base, skin bonus and the "Xp_and_Coins" fraction, e.g. 130 + 25 +
		// 130*0.5 = 220. Only bonusXp and the missions' XP are passed to FinishGameWithEndlessLevel.
		totalXpWithBonus = xpInLevel + bonusXp + (int)(xpInLevel * PlayerPrefs.GetFloat("Xp_and_Coins"));

		int bonusXpFromMissions = 0;
		int bonusCoinsFromMissions = 0;
		int bonusDiamondsFromMissions = 0;
		// Only completed missions add their xp, coins and diamonds.
		foreach(MissionInfo missionInfo in MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus())
		{
			if(missionInfo.status)
			{
				bonusXpFromMissions += missionInfo.xp;
				bonusCoinsFromMissions += missionInfo.coins;
				bonusDiamondsFromMissions += missionInfo.diamonds;
			}
		}
		Debug.Log("bonusXpFromMissions: " + bonusXpFromMissions.ToString());

		float coinSkinBonusPercent = CoinModel.INSTANCE.GetSkinCoinBonusPercent ();
		// Truncated, not rounded as for XP; zero shows the localized COINS! text instead.
		int coinBonusPercent = (int)(100 * coinSkinBonusPercent);
		if (coinBonusPercent != 0) {
			tourementCoinsIconLabel.text = string.Format("+{0}%", coinBonusPercent);
		} else {
			tourementCoinsIconLabel.text = Localization.Localize("COINS!");
		}

		// Floored: 37 coins in the level at 0.2 gives 7 extra coins.
		int bonusCoins = Mathf.FloorToInt(CoinModel.INSTANCE.GetCoinsInLevel() * coinSkinBonusPercent);

		int totalCoins = bonusCoins + bonusCoinsFromMissions;
		// Balances change only for non-zero totals.
		if (totalCoins != 0) {
			PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, totalCoins, true);
		}

		if(bonusDiamondsFromMissions != 0)
		{
			PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, bonusDiamondsFromMissions, true);
		}

		LevelExpCalculator.INSTANCE.FinishGameWithEndlessLevel (GameManager.currenLevel, bonusXp + bonusXpFromMissions);
	}

	IEnumerator PlaySoundScore()
	{
		// Plays the counting clip for one second, only with SOUND_STATE 1 and while _scoreCheck is
		// set. The flag is cleared at once, so a second start in that window does nothing.
		if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.SOUND_STATE) == 1 && _scoreCheck == true) {
			_scoreCheck = false;

			AudioManager.Instance.SetAndPlayClip (AudioManager.Instance.scoreAudio_count_score_animate);

			yield return new WaitForSeconds (1f);
	
			_scoreCheck = false;

			AudioManager.Instance.StopAudio ();
		}
	}

	public void FillDataResult()
	{
		_scoreCheck = true;
		StartCoroutine (PlaySoundScore ());

		// The level bonus is also stored in GameManager.scoreBonus, which FillLevelUpData shows.
		float levelBonusPercent = GameManager.scoreBonus = GetLevelScoreBonusPercent();
		float skinBonusPercent = GetSkinScoreBonusPercent();

		// Level 12 in mode 1 gives 0.12; add a fast-skin roll of 0.5 and the label shows 62, while
		// a score of 1000 becomes floor(1000 + 1000 × 0.62) = 1620.
		int bonusPercent = Mathf.FloorToInt (100 * (levelBonusPercent + skinBonusPercent));
		int scored = EatCandy.score;
		int scoreBonus = Mathf.FloorToInt (scored + scored * (levelBonusPercent + skinBonusPercent));
		mScore = scoreBonus;
		tourementScoreBonusLabel.text = bonusPercent.ToString();

		coinBaseAnimation = 0;
		coinAnimation = true;
		expBaseAnimation = 0;
		expAnimation = true;
		scoreBaseAnimation = 0;
		scoreAnimation = true;
		
		// The coin target adds the Xp_and_Coins fraction, truncated: 40 coins at 0.5 counts up to
		// 60.
		StartCoroutine(UpdateUI (coinBaseAnimation, EatCandy.mCoin + (int)(EatCandy.mCoin * PlayerPrefs.GetFloat("Xp_and_Coins")), coinAnimation, tourementCoinLabel, true));
		StartCoroutine(UpdateUI (expBaseAnimation, totalXpWithBonus, expAnimation, tourementStarLabel, true));
		StartCoroutine(UpdateUI (scoreBaseAnimation, scoreBonus, scoreAnimation, tourementScoreLabel, true));
		// The mission animation waits 0.5 s, while CreateMissionGroups fills the slots in this
		// same frame.
		StartCoroutine (StartMissionAnimation ());

		CreateMissionGroups ();
	}

	private IEnumerator StartMissionAnimation()
	{
		yield return new WaitForSeconds (0.5f);

		// Re-reads the active mission list after the delay; each completed slot flies a coin and a
		// star from its own start positions.
		for (int i = 0; i < MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus().Count; i++) {
			MissionInfo missionInfo = MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[i];
			
			if(missionInfo.status)
			{
				switch(i)
				{
					case 0:
					{
						UniversalBarManager.INSTANCE.StartAnimationWithType (FlyingType.FLYING_COIN, UniversalBarManager.INSTANCE.fromCoinMission1.transform.localPosition);
						UniversalBarManager.INSTANCE.StartAnimationWithType (FlyingType.FLYING_STAR, UniversalBarManager.INSTANCE.fromStarMission1.transform.localPosition);
					    break;
					}
							
				    case 1:
				    {
						UniversalBarManager.INSTANCE.StartAnimationWithType(FlyingType.FLYING_COIN, UniversalBarManager.INSTANCE.fromCoinMission2.transform.localPosition);
						UniversalBarManager.INSTANCE.StartAnimationWithType(FlyingType.FLYING_STAR, UniversalBarManager.INSTANCE.fromStarMission2.transform.localPosition);
					    break;
				    }
							
					case 2:
					{
						UniversalBarManager.INSTANCE.StartAnimationWithType(FlyingType.FLYING_COIN, UniversalBarManager.INSTANCE.fromCoinMission3.transform.localPosition);
						UniversalBarManager.INSTANCE.StartAnimationWithType(FlyingType.FLYING_STAR, UniversalBarManager.INSTANCE.fromStarMission3.transform.localPosition);
					    break;
					}
				}
			}
		}

		yield return new WaitForSeconds (0.3f);
		StartCoroutine(ShowDialog());
	}

	public IEnumerator ShowDialog()
	{
		// Each call shows only the first queued entry and removes it; a later call shows the next.
		// With an empty queue the animator is hidden, but only if it has already been found.
		if (listUnlockType.Count > 0) {
			if (!mIsDialogRootLoaded) {
				AsyncOperation asyncOp;
				// The scene choice is fixed on the first load, by whether Start unlocked any
				// chameleon.
				if (mHasUnlockedChameleons) {
					asyncOp = Application.LoadLevelAdditiveAsync ("EndGameDialogWithUnlockedChameleons");
				} else {
					asyncOp = Application.LoadLevelAdditiveAsync ("EndGameDialogNoUnlockedChameleons");
				}

				// Waits for the additive load, so the tagged animator exists before
				// GetDialogAnimator searches for it.
				yield return asyncOp;
				mIsDialogRootLoaded = true;
			}
			
			GetDialogAnimator().gameObject.SetActive(true);
			ShowDialogWithType(listUnlockType[0]);
		} else if (mDialogAnimator != null) {
			mDialogAnimator.gameObject.SetActive(false);
		}
	}

	private float GetLevelScoreBonusPercent()
	{
		// Mode 1 only: level 25 gives 0.25; other modes get no level bonus.
		if (GameManager.modeGame == 1) {
			return ((float)PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL))/100;
		}
		return 0;
	}
	
	private float GetSkinScoreBonusPercent()
	{
		if (GameManager.modeGame == 1 && LevelExpCalculator.INSTANCE.SelectedSkin().Equals("fast")) {
			// Random bonus from 0.4 to 1.2 for the fast skin in mode 1, rolled on each call.
			return 0.4f + Random.Range(0f, 1f) * 0.8f;
		}
		return 0;
	}

	// Update point coins daimond and bonus
	public IEnumerator UpdateUI(int baseIncrease, int increase, bool typeEnable, UILabel label, bool stop)
	{
		while(typeEnable)
		{
			// Step is twice increase/60 in integer math, or 1 when increase is under 60. The count
			// then snaps to increase: 300 steps by 10 over 30 frames, 50 steps by 1 over 50
			// frames, and 0 shows 0 after one frame.
			baseIncrease += increase / 60 > 0 ? increase / 60 * 2 : 1;
			if( baseIncrease >= increase )
			{
				baseIncrease = increase;
				typeEnable = false;
			}
			label.text = baseIncrease.ToString();

			yield return null;
		}
	}

	private void ShowDialogWithType(UnlockItem anUnlockItem)
	{
		// Removed first, so the next ShowDialog call moves on to the following entry.
		listUnlockType.Remove(anUnlockItem);
		
		if(anUnlockItem.unlockType == UnlockType.CANDY) {
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.hitCandyAudio_candy_success);
		} else {
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.success);
		}

		// Level-up uses its own dialog root; candies, chameleons and places share the unlock root.
		if(anUnlockItem.unlockType == UnlockType.LEVEL_UP) {
			GetDialogAnimator().ActiveLevelUpDialogRoot();
		} else {
			GetDialogAnimator().ActiveUnlockDialogRoot();
		}

		switch(anUnlockItem.unlockType)
		{
			case UnlockType.LEVEL_UP:
				FillLevelUpData();
				break;

			case UnlockType.CANDY:
				GetDialogAnimator().GetUnlockDialogScript().ShowUnlockedCandy(anUnlockItem.spriteName);
				break;

			case UnlockType.MELEON:
				GetDialogAnimator().GetUnlockDialogScript().ShowUnlockedChameleon(anUnlockItem.spriteName);
				break;

			case UnlockType.PLACE:
				GetDialogAnimator().GetUnlockDialogScript().ShowUnlockedPlace(anUnlockItem.spriteName);
				break;
		}
	}
	
	private void FillLevelUpData()
	{
		GetDialogAnimator().GetLevelUpDialogScript().levelUpLabel.text = PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.LEVEL).ToString ();
		// Replaces %i% in the localized text with the stored level bonus as a whole percent, so
		// 0.12 gives 12.
		GetDialogAnimator().GetLevelUpDialogScript().leveUpScoreBonusLabel.text = Localization.Localize ("New Score Bonus %i%%").Replace ("%i%", Mathf.FloorToInt(GameManager.scoreBonus * 100).ToString());

		// Same language test as SetEndGameTextScale, with scales 34/24 here against 74/36.
		if (PlayerInfo.INSTANCE.LanguageID > 6 && PlayerInfo.INSTANCE.LanguageID != 10) {
			GetDialogAnimator().GetLevelUpDialogScript().levelUpLabel.gameObject.transform.localScale = new Vector3 (34, 34, 1);
			GetDialogAnimator().GetLevelUpDialogScript().leveUpScoreBonusLabel.gameObject.transform.localScale = new Vector3 (24, 24, 1);
		} else {
			GetDialogAnimator().GetLevelUpDialogScript().levelUpLabel.gameObject.transform.localScale = new Vector3 (74, 74, 1);
			GetDialogAnimator().GetLevelUpDialogScript().leveUpScoreBonusLabel.gameObject.transform.localScale = new Vector3 (36, 36, 1);
		}

		GetDialogAnimator().GetLevelUpDialogScript().leveUpCoinLabel.text = rewardForLevelUp.coins.ToString();
		GetDialogAnimator().GetLevelUpDialogScript().leveUpDiamondLabel.text = rewardForLevelUp.diamonds.ToString();
		// Hearts are added here; coins and diamonds are added in StartLevelUpAnimation.
		PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.HEART, rewardForLevelUp.hearts, true);	
		StartLevelUpAnimation ();

		StatusBarScript statusBarScript = GameObject.FindGameObjectWithTag("UniversalBar").GetComponent<StatusBarScript>();

		isShowingCoinIncreaseAnimation = true;
		// StartLevelUpAnimation has already added the reward, so the counter starts from the
		// old balance and ends at the new one.
		statusBarCoinBase = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN) - rewardForLevelUp.coins;
		int coinLevelUpTotal = statusBarCoinBase + rewardForLevelUp.coins;
		// Counts the status bar coin label from the old balance to the new one: an old balance of
		// 1000 and a reward of 120 steps by 4 over 30 frames.
		StartCoroutine(UpdateUICoinOrDiamond (statusBarCoinBase, rewardForLevelUp.coins, coinLevelUpTotal, isShowingCoinIncreaseAnimation, statusBarScript.StatusBarCoinLabel));

		isShowingDiamondIncreaseAnimation = true;
		// Diamond rewards are floored wherever they are used, so 2.7 counts as 2.
		statusBarDiamondBase = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND) - Mathf.FloorToInt(rewardForLevelUp.diamonds);
		int diamondLevelUpTotal = statusBarDiamondBase + Mathf.FloorToInt(rewardForLevelUp.diamonds);
		StartCoroutine(UpdateUICoinOrDiamond (statusBarDiamondBase, Mathf.FloorToInt(rewardForLevelUp.diamonds), diamondLevelUpTotal, isShowingDiamondIncreaseAnimation, statusBarScript.StatusBarDiamondLabel));
	}

	private void StartLevelUpAnimation()
	{
		// Icons fly only for positive amounts, but both balances are increased regardless and both
		// amounts go to systemBonus.
		if (rewardForLevelUp.coins > 0) {
			UniversalBarManager.INSTANCE.StartAnimationWithType (FlyingType.FLYING_COIN, UniversalBarManager.INSTANCE.fromCoinLevelUp.transform.localPosition);
		}
		if (rewardForLevelUp.diamonds > 0f) {
			UniversalBarManager.INSTANCE.StartAnimationWithType (FlyingType.FLYING_DIAMOND, UniversalBarManager.INSTANCE.fromDiamondLevelUp.transform.localPosition);
		}

		PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, rewardForLevelUp.coins, false);
		mScript.Instance.systemBonus (rewardForLevelUp.coins, "Coin");

		PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, Mathf.FloorToInt(rewardForLevelUp.diamonds), false);
		mScript.Instance.systemBonus (rewardForLevelUp.diamonds, "Diamond");
	}

	private IEnumerator UpdateUICoinOrDiamond(int baseIncrease, int increase, int total, bool typeEnable, UILabel label)
	{
		while(typeEnable)
		{
			// Step size follows UpdateUI, but the count is clamped to total and stops there; the
			// status bar is refreshed once it arrives.
			baseIncrease += increase / 60 > 0 ? increase / 60 * 2 : 1;

			if(baseIncrease > total) {
				baseIncrease = total;
			}

			if(baseIncrease >= total)
			{
				typeEnable = false;
				PlayerInfo.INSTANCE.RefreshStatusBar();
			}
			label.text = baseIncrease.ToString();
			
			yield return null;
		}
	}

	private EndGameDialogAnimator GetDialogAnimator()
	{
		// Found by tag on first use and cached. The tagged object comes from the additive dialog
		// scene, so this must run after that load.
		if (mDialogAnimator == null) {
			mDialogAnimator = (GameObject.FindGameObjectWithTag ("EndGameDialogAnimator")).GetComponent<EndGameDialogAnimator> ();
		}
		return mDialogAnimator;
	}
}

/// <summary>
/// One queued results dialog: its kind, a dialog name, and the sprite or animation name to show.
/// </summary>
public class UnlockItem
{
	public UnlockType unlockType;
	public string dialogName;
	public string spriteName;
}
