/*
 * Drives a Unity main-menu screen. Awake prepares mission state and the shared status bar, and
 * Start logs analytics before StartMenu starts the menu music, seeds default PlayerPrefs keys and
 * sets the option buttons and labels from PlayerInfo state. ShowLeftMenuWithName switches the
 * left-hand panels by child name and keeps the back button, time-attack lock and profile or
 * credits views in step. FillProfileData copies stored statistics counters into the profile
 * labels. Many label scales are chosen by PlayerInfo.LanguageID. Two coroutines animate a numeric
 * label counting up one frame at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

/// <summary>
/// Holds inspector-wired references to the menu's views, buttons and labels; the methods below
/// assume these are assigned and look up further components on them at run time.
/// </summary>
public class MainPage : MonoBehaviour {

	public GameObject presenter;
	public GameObject profileAndCreditsInfoView;
	
	public UILabel optionTitleLabel;
	public UILabel profileTitleLabel;
	public UILabel helpTitleLabel;
	public UILabel creditTitleLabel;
	public UILabel backTitleLabel;
	public UILabel languageTitleLabel;
	public UILabel loginFacebookTitleLabel;
	public UILabel freeTitleLabel;
	public UILabel giftTitleLabel;
	public UILabel playTutorialTitleLabel;
	public UILabel termsOfUseTitleLabel;
	public UILabel privacyPolicyTitleLabel;

	public GameObject topRightMenuView;
	public GameObject leftViews;
	public UIImageButton backButton;
	public UIImageButton timeAttackButton;
	public UISprite lockTimeAttackSprite;
	public UISprite indicatorToPlayTimeAttackSprite;
	public UILabel lockTimeAttackLabel;

	/// <summary>
	/// Its label fields are uppercased from their localization keys each time the "Menu" panel is
	/// shown.
	/// </summary>
	public GameObject menuLeftView;
	public UILabel tournamentLabel;
	public UILabel timeAttackLabel;
	public UILabel freeLabel;
	public UILabel giftLabel;
	public UILabel LanguageLabel;

	public GameObject optionView;
	public UIImageButton soundButton;
	public UIImageButton controlButton;
	public UIImageButton musicButton;
	public UIImageButton languageButton;
	public UIImageButton facebookButton;
	public UIFont mainAjia;

	public GameObject profileAndCreditsViewCamera;

	public GameObject profileView;
	public GameObject profilePanel;
	public UILabel candiesEatenLabel;
	public UILabel candiesAccuracyLabel;
	public UILabel powerUpCandiesLabel;
	public UILabel totalScoredLabel;
	public UILabel combosLabel;
	public UILabel doubleMealsLabel;
	public UILabel tripleMealsLabel;
	public UILabel superMealsLabel;
	public UILabel gamesPlayedLabel;
	public UILabel minutesPlayedLabel;
	public UILabel metersRanLabel;
	public UILabel tongueOutLabel;
	public UILabel heartsLostLabel;
	public UILabel piranhasDodgedLabel;
	public UILabel spidersAvoidedLabel;
	public UILabel rocksDodgedLabel;
	public UILabel ladybugsChewedLabel;

	/// <summary>
	/// The left-prefixed labels are only rescaled, by SetTextProfileScale; their text is not set
	/// here.
	/// </summary>
	public UILabel leftCandiesEatenLabel;
	public UILabel leftCandiesAccuracyLabel;
	public UILabel leftPowerUpCandiesLabel;
	public UILabel leftTotalScoredLabel;
	public UILabel leftCombosLabel;
	public UILabel leftDoubleMealsLabel;
	public UILabel leftTripleMealsLabel;
	public UILabel leftSuperMealsLabel;
	public UILabel leftGamesPlayedLabel;
	public UILabel leftMinutesPlayedLabel;
	public UILabel leftMetersRanLabel;
	public UILabel leftTongueOutLabel;
	public UILabel leftHeartsLostLabel;
	public UILabel leftPiranhasDodgedLabel;
	public UILabel leftSpidersAvoidedLabel;
	public UILabel leftRocksDodgedLabel;
	public UILabel leftLadybugsChewedLabel;

	public GameObject helpView;
	public GameObject creditView;
	public GameObject creditsPanel;
	public GameObject FreeDiamondObject;
	

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so mission status is only activated once
	/// "begin game" has been stored as non-zero.
	/// </summary>
	void Awake() {
		int beginGame = PlayerPrefs.GetInt("begin game");
		if (beginGame != 0) MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus();

		// activeInHierarchy is also false when a parent is inactive, while SetActive(true) only
		// sets the object's own flag.
		if (!UniversalBarManager.INSTANCE.gameObject.activeInHierarchy) {
			UniversalBarManager.INSTANCE.gameObject.SetActive(true);
		}
	}
	
	
	// Use this for initialization
	void Start () {
		
		// The analytics event and page view are sent before StartMenu, once per time this
		// component starts.
		FlurryAgent.Instance.logEvent("Main Menu");
		FlurryAgent.Instance.onPageView();

		StartMenu();

	}
	
	/// <summary>
	/// Counts a label up from baseIncrease toward total, one step per frame, and refreshes the
	/// status bar on the frame the total is reached. The step uses integer division: increase 300
	/// gives 300/60 = 5, times 2 = 10 per frame, so 100 reaches 400 in 30 frames; any increase
	/// below 60 steps by 1. If typeEnable starts false nothing runs; if baseIncrease already meets
	/// total, the first frame clamps to total and ends.
	/// </summary>
	public IEnumerator UpdateUICoinOrDiamond(int baseIncrease, int increase, int total, bool typeEnable, UILabel label){
		while (typeEnable) {
			baseIncrease += increase / 60 > 0 ? increase / 60 * 2 : 1;
			// The clamp keeps the last step from overshooting, so the label ends on exactly total.
			if (baseIncrease > total) {
				baseIncrease = total;
			}

			if (baseIncrease >= total) {
				typeEnable = false;
				PlayerInfo.INSTANCE.RefreshStatusBar();
			}

			label.text = baseIncrease.ToString();

			// Yielding null resumes the loop on the next frame, which paces the animation by frame
			// rate.
			yield return null;
		}
	}

	/// <summary>
	/// Same count-up as UpdateUICoinOrDiamond but the target is increase itself and no status bar
	/// refresh happens. For example 0 with increase 120 steps by 4 and shows 120 after 30 frames.
	/// With increase 0 or below, the first step overshoots, is clamped to increase and the loop
	/// ends on that frame.
	/// </summary>
	public IEnumerator UpdateUI(int baseIncrease, int increase, bool typeEnable, UILabel label, bool stop){
		while(typeEnable){ 
			baseIncrease += increase / 60 > 0 ? increase / 60 * 2 : 1;
			if (baseIncrease > increase) {
				baseIncrease = increase;
			}
			
			if (baseIncrease >= increase) {
				typeEnable = false;
			}

			label.text = baseIncrease.ToString();

			yield return null;			
		}
	}

	/// <summary>
	/// Assigns the ambient clip before SetPlayAudio runs so the clip is in place when that call
	/// starts playback.
	/// </summary>
	public void StartMenu() {
		AudioManager.Instance.audioSourceBG.clip = AudioManager.Instance.menuAudio_ambient1;
		AudioManager.Instance.SetPlayAudio();

		SetLockTimeAttackMode();
		// Seeds keys other code may read, only when they are absent.
		SetDefaultString("listGift");
		SetDefaultInt("isPlayedTimeAttack");
		SetSound();
		SetMusic();
		SetControl();
		// SetLanguage also applies the language-dependent title scales through
		// SetMenuLeftTextScale.
		SetLanguage();
		SetFaceBookLoginOrLogout();
	}
	
	/// <summary>
	/// Shows the time-attack button as unlocked when the player level is 0 or more, otherwise shows
	/// it greyed with a lock sprite and label. GetComponentInChildren also searches the button
	/// object itself, so sp and lb are the first matches found from the root down.
	/// </summary>
	private void SetLockTimeAttackMode() {
		UIImageButton imgLock = timeAttackButton.gameObject.GetComponent<UIImageButton>();
		UISprite sp = timeAttackButton.gameObject.GetComponentInChildren<UISprite>();
		UILabel lb = timeAttackButton.gameObject.GetComponentInChildren<UILabel>();
		int level = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL);
		
		if (level >= 0) {

			if (lb != null) {
				lb.color = new Color32(28,130,132,255);
				lb.effectColor = new Color32(106,255,255,255);
			}
			
			lockTimeAttackSprite.gameObject.SetActive(false);
			lockTimeAttackLabel.gameObject.SetActive(false);
			
			if (imgLock != null) {
				// isTrigger is switched together with the sprites: true in this branch, false in
				// the locked one.
				BoxCollider box = timeAttackButton.gameObject.GetComponent<BoxCollider>();
				box.isTrigger = true;
				
				imgLock.normalSprite = "mm-timeattack-button";
				imgLock.hoverSprite = "mm-timeattack-button";
				imgLock.pressedSprite = "mm-timeattack-button-pressed";
			}
			
			if (sp != null) {			
				sp.spriteName = "mm-timeattack-button";
			}
			
		} else {
			
			// A language ID of 7 gets a smaller lock label scale, 16 instead of 22.
			if(PlayerInfo.INSTANCE.LanguageID == 7) {
				lockTimeAttackLabel.gameObject.transform.localScale = new Vector3(16, 16, 1);
			}else {
				lockTimeAttackLabel.gameObject.transform.localScale = new Vector3(22, 22, 1);
			}
			
			// The %i placeholder is replaced with the text "0" produced by string.Format.
			lockTimeAttackLabel.text = Localization.Localize("Unlocks at level %i").Replace("%i", string.Format("{0}", 0));
			
			if (lb != null) {
				lb.color = new Color32(79,78,77,255);
				lb.effectColor = new Color(4.28f, 4.28f, 4.28f, 0.5f);
			}
			
			lockTimeAttackSprite.gameObject.SetActive(true);
			lockTimeAttackLabel.gameObject.SetActive(true);
			
			if (imgLock != null) {
				BoxCollider box = timeAttackButton.gameObject.GetComponent<BoxCollider>();
				box.isTrigger = false;
				
				imgLock.normalSprite = "mm-timeattack-button-disabled";
				imgLock.hoverSprite = "mm-timeattack-button-disabled";
				imgLock.pressedSprite = "mm-timeattack-button-disabled";
			}
			
			if (sp != null) {
				sp.spriteName = "mm-timeattack-button-disabled";
			}
		}
	}

	/// <summary>
	/// Needs a UILocalize component on the label; the text comes from that component's key and is
	/// uppercased.
	/// </summary>
	private void UpperLabelByLocalize (UILabel aLabel) {
		UILocalize localize = aLabel.GetComponent<UILocalize>();
		aLabel.text = Localization.Localize(localize.key).ToUpper();
	}

	/// <summary>
	/// Only direct children of leftViews are walked, and names are compared exactly, so one
	/// matching child is shown and every other is hidden; a name matching none hides them all.
	/// </summary>
	public void ShowLeftMenuWithName(string menuName) {
	
		foreach(Transform child in leftViews.transform) {
			if(child.gameObject.name.Equals(menuName)) {
				child.gameObject.SetActive(true);
			}else {
				child.gameObject.SetActive(false);
			}
		}

		// Returning to "Menu" re-evaluates the time-attack lock and reapplies the uppercased
		// labels, since those may change while other panels were open.
		if (menuName.Equals("Menu")) {
			presenter.SetActive(true);
			SetLockTimeAttackMode();
			backButton.gameObject.SetActive(false);

			UpperLabelByLocalize(tournamentLabel);
			UpperLabelByLocalize(timeAttackLabel);
			UpperLabelByLocalize(freeLabel);
			UpperLabelByLocalize(giftLabel);
			
		}else {
			backButton.gameObject.SetActive(true);
		}
		
		if(menuName.Equals("Profile") || menuName.Equals("Credit")) {
			// Profile and Credit share one camera and info view; the camera is moved to a fixed
			// local position before one of the two panels is chosen.
			profileAndCreditsViewCamera.transform.localPosition = new Vector3(-52.4f ,746.9875f ,0);
			if (!profileAndCreditsInfoView.activeSelf) profileAndCreditsInfoView.SetActive(true);
			if(menuName.Equals("Profile")) {
				profilePanel.SetActive(true);
				creditsPanel.SetActive(false);
			}else {
				profilePanel.SetActive(false);
				creditsPanel.SetActive(true);
			}
		}else {
			// In this branch creditsPanel is left as it was; only the info view and profile panel
			// are hidden.
			profileAndCreditsInfoView.SetActive(false);
			profilePanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Writes an empty string only when the key is missing, so a stored value is never overwritten.
	/// </summary>
	private void SetDefaultString(string key) {
		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetString(key, string.Empty);
		}
	}

	/// <summary>
	/// Writes 0 only when the key is missing, leaving any stored value untouched.
	/// </summary>
	private void SetDefaultInt(string key) {
		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, 0);
		}
	}

	public void SetSound() {
		UIImageButton imgSound = soundButton.gameObject.GetComponent<UIImageButton>();
		UISprite sp = soundButton.gameObject.GetComponentInChildren<UISprite>();
		
		// A SOUND_STATE of exactly 1 selects the "1" sprites; any other value selects the "0"
		// sprites.
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == 1) {
			
			if (imgSound != null) {
				imgSound.normalSprite = "mm-fx-1-button";
				imgSound.hoverSprite = "mm-fx-1-button";
				imgSound.pressedSprite = "mm-fx-1-button-pressed";
			}
			
			if (sp != null) {
				sp.spriteName = "mm-fx-1-button";
			}
		}else {
			if (imgSound != null) {
				imgSound.normalSprite = "mm-fx-0-button";
				imgSound.hoverSprite = "mm-fx-0-button";
				imgSound.pressedSprite = "mm-fx-0-button-pressed";
			}
			
			if (sp != null) {
				sp.spriteName = "mm-fx-0-button";
			}
		}
	}

	public void SetMusic() {
		UIImageButton imgMusic = musicButton.gameObject.GetComponent<UIImageButton>();
		UISprite sp = musicButton.gameObject.GetComponentInChildren<UISprite>();
		
		// A MUSIC_STATE of exactly 1 selects the "1" sprites; any other value selects the "0"
		// sprites.
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.MUSIC_STATE) == 1) {
			
			if (imgMusic != null) {
				imgMusic.normalSprite = "mm-music-1-button";
				imgMusic.hoverSprite = "mm-music-1-button";
				imgMusic.pressedSprite = "mm-music-1-button-pressed";
			}
			
			if (sp != null) {				
				sp.spriteName = "mm-music-1-button";
			}
		}else {
			if (imgMusic != null) {
				imgMusic.normalSprite = "mm-music-0-button";
				imgMusic.hoverSprite = "mm-music-0-button";
				imgMusic.pressedSprite = "mm-music-0-button-pressed";
			}
			
			if (sp != null) {
				sp.spriteName = "mm-music-0-button";
			}	
		}
	}
	public void SetControl() {
		UIImageButton imgControl = controlButton.gameObject.GetComponent<UIImageButton>();
		UISprite sp = controlButton.gameObject.GetComponentInChildren<UISprite>();

		// The pressed sprite shows the other control mode: with mode 1 the button rests on dpad
		// and shows tilt while pressed, and the reverse otherwise.
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1) {
			
			if (imgControl != null) {
				imgControl.normalSprite = "mm-controls-button-dpad";
				imgControl.hoverSprite = "mm-controls-button-dpad";
				imgControl.pressedSprite = "mm-controls-button-tilt";
			}
			
			if (sp != null) {
				sp.spriteName = "mm-controls-button-dpad";
			}
		}else {
			if (imgControl != null) {
				imgControl.normalSprite = "mm-controls-button-tilt";
				imgControl.hoverSprite = "mm-controls-button-tilt";
				imgControl.pressedSprite = "mm-controls-button-dpad";
			}
			
			if (sp != null) {
				sp.spriteName = "mm-controls-button-tilt";
			}
		}
	}

	
	/// <summary>
	/// Scales are applied first, then the label shows the localized name of the current language.
	/// </summary>
	public void SetLanguage() {
		SetMenuLeftTextScale();
		
		LanguageLabel.text = Localization.Localize(Localization.instance.currentLanguage);
		// Storing the language code as the UILocalize key keeps the label on the same key when it
		// is localized again.
		LanguageLabel.GetComponent<UILocalize>().key = Localization.instance.currentLanguage;
	}

	/// <summary>
	/// The key flips between "Logout" and "Login" from FB.IsLoggedIn; the label text is set only
	/// when a UILocalize is found under the button.
	/// </summary>
	public void SetFaceBookLoginOrLogout() {
		UILabel lb = facebookButton.gameObject.GetComponentInChildren<UILabel>();
		UILocalize localize = facebookButton.gameObject.GetComponentInChildren<UILocalize>();
		if (localize != null) {				
			localize.key = FB.IsLoggedIn ? "Logout" : "Login";
			lb.text = Localization.Localize(localize.key);
		}
	}
	
	private void SetTextProfileScale() {
		// IDs above 6, except 10, get the smaller scale 60; IDs 0 to 6 and 10 get 92. For example
		// ID 8 gives 60 and ID 10 gives 92.
		if(PlayerInfo.INSTANCE.LanguageID > 6 && PlayerInfo.INSTANCE.LanguageID != 10) {
			leftCandiesEatenLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftCandiesAccuracyLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftPowerUpCandiesLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftTotalScoredLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftCombosLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftDoubleMealsLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftTripleMealsLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftSuperMealsLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftGamesPlayedLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftMinutesPlayedLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftMetersRanLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftTongueOutLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftHeartsLostLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftPiranhasDodgedLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftSpidersAvoidedLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftRocksDodgedLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
			leftLadybugsChewedLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
		}else {
			leftCandiesEatenLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftCandiesAccuracyLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftPowerUpCandiesLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftTotalScoredLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftCombosLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftDoubleMealsLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftTripleMealsLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftSuperMealsLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftGamesPlayedLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftMinutesPlayedLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftMetersRanLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftTongueOutLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftHeartsLostLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftPiranhasDodgedLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftSpidersAvoidedLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftRocksDodgedLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
			leftLadybugsChewedLabel.gameObject.transform.localScale = new Vector3(92, 92, 1);
		}
	}
	
	/// <summary>
	/// Missing PlayerPrefs keys read as 0, so a fresh profile shows zeros everywhere.
	/// </summary>
	public void FillProfileData() {

		SetTextProfileScale();

		int getCandyEatenCount = PlayerPrefs.GetInt("prf candy");
		int getCandyBadCount = PlayerPrefs.GetInt("prf candy bad");
		candiesEatenLabel.text = getCandyEatenCount.ToString();
		// Accuracy is the share of good candies, truncated: 200 eaten with 30 bad gives 170/200 =
		// 0.85, shown as 85%. Zero eaten skips the division and shows 0%.
		int accuracy = getCandyEatenCount > 0 ? (int)(((float)(getCandyEatenCount - getCandyBadCount) / getCandyEatenCount) * 100f) : 0;
		candiesAccuracyLabel.text = accuracy + "%";		
		powerUpCandiesLabel.text = PlayerPrefs.GetInt("prf candy power").ToString();
		totalScoredLabel.text = PlayerPrefs.GetInt("prf total score").ToString();
		combosLabel.text = PlayerPrefs.GetInt("prf combos").ToString();	
		doubleMealsLabel.text = PlayerPrefs.GetInt("prf double").ToString();	
		tripleMealsLabel.text = PlayerPrefs.GetInt("prf triple").ToString();
		superMealsLabel.text = PlayerPrefs.GetInt("prf supper").ToString();
		gamesPlayedLabel.text = PlayerPrefs.GetInt("prf game").ToString();		
		// Integer division truncates, so 150 stored seconds show as 2 minutes.
		minutesPlayedLabel.text = (PlayerPrefs.GetInt("prf seconds")/60).ToString();		
		// F1 keeps one decimal, so 12.34 shows as 12.3.
		metersRanLabel.text = string.Format("{0:F1}", PlayerPrefs.GetFloat("prf run"));		
		tongueOutLabel.text = PlayerPrefs.GetInt("prf out tongue").ToString();		
		// The stored value is shown as a magnitude, so -3 displays as 3.
		heartsLostLabel.text = System.Math.Abs(PlayerPrefs.GetInt("prf heart")).ToString();		
		piranhasDodgedLabel.text = PlayerPrefs.GetInt("prf piranha").ToString();		
		spidersAvoidedLabel.text = PlayerPrefs.GetInt("prf spider").ToString();		
		rocksDodgedLabel.text = PlayerPrefs.GetInt("prf rock").ToString();		
		ladybugsChewedLabel.text = PlayerPrefs.GetInt("prf lady").ToString();	
	}
	
	/// <summary>
	/// Only mode 1 gives a bonus, the player level divided by 100: level 25 gives 0.25.
	/// </summary>
	private float GetLevelScoreBonusPercent() {
		if(GameManager.modeGame == 1) {
			return PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL) / 100f;
		}else {
			return 0;
		}
	}
	
	/// <summary>
	/// In mode 1 with the "fast" skin, the bonus is 0.40 plus a random 0 to 1 times 0.80, so it
	/// spans 0.40 to 1.20; a roll of 0.5 gives 0.80. Every other case gives 0.
	/// </summary>
	private float GetSkinScoreBonusPercent() {
		if(GameManager.modeGame == 1) {
			if(LevelExpCalculator.INSTANCE.SelectedSkin().Equals("fast")) {
				return 0.40f + (UnityEngine.Random.Range(0.0f, 1.0f) * 0.80f);
			}else return 0;
		}else {
			return 0;
		}
	}

	private void SetMenuLeftTextScale () {


		// The three scale choices below are independent tests of LanguageID. ID 7, for example,
		// gets 30 for the main titles, 24 for the login label, 10 for free and 14 for gift.
		if(PlayerInfo.INSTANCE.LanguageID > 6) {
						
			optionTitleLabel.gameObject.transform.localScale = new Vector3(30, 30, 1);
			helpTitleLabel.gameObject.transform.localScale = new Vector3(30, 30, 1);
			profileTitleLabel.gameObject.transform.localScale = new Vector3(30, 30, 1);
			creditTitleLabel.gameObject.transform.localScale = new Vector3(30, 30, 1);			
			backTitleLabel.gameObject.transform.localScale = new Vector3(24, 24, 1);
			languageTitleLabel.gameObject.transform.localScale = new Vector3(24, 24, 1);

			playTutorialTitleLabel.gameObject.transform.localScale = new Vector3(18, 18, 1);
			termsOfUseTitleLabel.gameObject.transform.localScale = new Vector3(18, 18, 1);
			privacyPolicyTitleLabel.gameObject.transform.localScale = new Vector3(18, 18, 1);

		}else {
			optionTitleLabel.gameObject.transform.localScale = new Vector3(48, 48, 1);
			helpTitleLabel.gameObject.transform.localScale = new Vector3(48, 48, 1);
			profileTitleLabel.gameObject.transform.localScale = new Vector3(48, 48, 1);
			creditTitleLabel.gameObject.transform.localScale = new Vector3(48, 48, 1);			
			backTitleLabel.gameObject.transform.localScale = new Vector3(32, 32, 1);
			languageTitleLabel.gameObject.transform.localScale = new Vector3(34, 34, 1);
			
			playTutorialTitleLabel.gameObject.transform.localScale = new Vector3(28, 28, 1);
			termsOfUseTitleLabel.gameObject.transform.localScale = new Vector3(28, 28, 1);
			privacyPolicyTitleLabel.gameObject.transform.localScale = new Vector3(28, 28, 1);
		}

		// ID 4 gets 20, IDs 7 to 9 get 24, and all other IDs get 30.
		if(PlayerInfo.INSTANCE.LanguageID == 4) {
			loginFacebookTitleLabel.gameObject.transform.localScale = new Vector3(20, 20, 1);
		}else if(PlayerInfo.INSTANCE.LanguageID == 7 || PlayerInfo.INSTANCE.LanguageID == 8 || PlayerInfo.INSTANCE.LanguageID == 9) {
			loginFacebookTitleLabel.gameObject.transform.localScale = new Vector3(24, 24, 1);
		}else {
			loginFacebookTitleLabel.gameObject.transform.localScale = new Vector3(30, 30, 1);
		}

		if(PlayerInfo.INSTANCE.LanguageID == 7) {
			freeTitleLabel.gameObject.transform.localScale = new Vector3(10, 10, 1);			
			giftTitleLabel.gameObject.transform.localScale = new Vector3(14, 14, 1);
		}else {
			freeTitleLabel.gameObject.transform.localScale = new Vector3(24, 24, 1);			
			giftTitleLabel.gameObject.transform.localScale = new Vector3(24, 24, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyUp fires on the frame Escape is released; on Android the back button is reported
		// as Escape, so back quits the app from this screen.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
