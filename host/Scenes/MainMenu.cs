/*
 * Builds the "MainMenu" scene and registers the daily-login prefab. Serialized placeholder objects
 * on MainPage and MissionManager are renamed, moved under their panels and given scripts. Panel
 * hides a view under leftViews, Button attaches MainMenu to an object under a parent, and Label
 * moves a label under its button and gives it UILocalize.
 */
using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"MainMenu": the menu page, its buttons, the missions panel and the daily login.</summary>
	public static void BuildMainMenu()
	{
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		Make<FacebookAPI>("FacebookAPI");
		MainPage page = Make<MainPage>("MainPage", "MainMenuContainer");
		page.menuLeftView.AddComponent<Animation>();
		page.timeAttackButton.gameObject.AddComponent<BoxCollider>();

		// The left panels, switched by name; only the menu shows at first.
		GameObject menu = Child(page.leftViews, "Menu");
		// Each view is renamed and hidden here, so "Menu", made above, is the only left panel that
		// starts active.
		Panel(page.leftViews, page.optionView, "Options");
		Panel(page.leftViews, page.profileView, "Profile");
		Panel(page.leftViews, page.helpView, "Help");
		Panel(page.leftViews, page.creditView, "Credit");
		// Button returns the same object, so backBtn can be hidden in the same statement.
		Button(page.backButton.gameObject, page.gameObject, "backBtn").SetActive(false);

		// The menu buttons (a MainMenu on each, named as its OnClick expects) and their labels.
		foreach (string name in new[] { "optionBtn", "profileBtn", "helpBtn", "creditBtn" })
			Button(new GameObject(), page.topRightMenuView, name);
		// Each label moves under its own button; for example, tournamentLabel ends up under
		// Menu/TournamentBtn with the key "Tournament".
		Label(page.tournamentLabel, Button(new GameObject(), menu, "TournamentBtn"), "Tournament");
		Label(page.timeAttackLabel, Button(page.timeAttackButton.gameObject, menu, "TimeAttackBtn"), "Time Attack");
		Label(page.freeLabel, Button(new GameObject(), menu, "FreeBtn"), "Free");
		Label(page.giftLabel, Button(new GameObject(), menu, "GiftBtn"), "Gift");
		foreach (string name in new[] { "LikeBtn", "FlowTwitterBtn" })
			Button(new GameObject(), menu, name);
		// Each option's UIImageButton targets a new "Background" UISprite child made under it.
		foreach (UIImageButton option in new[] { page.soundButton, page.musicButton, page.controlButton })
			option.target = Child<UISprite>(option.gameObject, "Background");
		Button(page.soundButton.gameObject, page.optionView, "SoundBtn");
		Button(page.musicButton.gameObject, page.optionView, "MusicBtn");
		Button(page.controlButton.gameObject, page.optionView, "ControlBtn");
		// A null key leaves the language label's UILocalize key unset.
		Label(page.LanguageLabel, Button(page.languageButton.gameObject, page.optionView, "LanguageBtn"), null);
		Label(page.loginFacebookTitleLabel, Button(page.facebookButton.gameObject, page.optionView, "FacebookBtn"), "Login");
		foreach (string name in new[] { "TutorialBtn", "TermsOfUseBtn", "PrivacyBtn" })
			Button(new GameObject(), page.optionView, name);

		// The missions panel: the three mission rows, the tabs' panels as first shown, the reward tiers.
		MissionManager missions = Make<MissionManager>("MissionManager");
		// The three arrays are made fresh, and index i maps to row "mission" + (i + 1): index 0
		// holds mission1's name, xp and coins labels.
		missions.missionLabel = new UILabel[3];
		missions.expLab = new UILabel[3];
		missions.coinLab = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject row = Child(missions.challengePanel, "mission" + (i + 1));
			missions.missionLabel[i] = Child<UILabel>(row, "name");
			missions.expLab[i] = Child<UILabel>(row, "xp");
			missions.coinLab[i] = Child<UILabel>(row, "coins");
		}
		// The challenge panel is the current one and stays active; the six panels and scrolls
		// below are hidden.
		missions.curPanel = missions.challengePanel;
		foreach (GameObject hidden in new[] { missions.missionPanel, missions.promotionPanel, missions.dailyPanel,
			missions.scrollDaily, missions.rewardPanel, missions.rewardScroll })
			hidden.SetActive(false);
		foreach (string tier in new[] { "10P", "20P", "30P", "40P", "50P", "60P" })
			Child<ExchangeBtn>(missions.rewardScroll, tier);

		Make<HomeSensorBG>("HomeSensorBG");
		Make<PresenterAnim>("PresenterAnim");
		Make<FacebookTest>("FacebookTest");
	}

	static void RegisterMenuPrefabs()
	{
		// The daily panel gets seven days, 0 to 6, each adding a "profile" child and a
		// "background" UITexture child to its two lists.
		DailyMission daily = Prefab<DailyMission>("DailyRoot");
		for (int day = 0; day < 7; day++)
		{
			daily.profiles.Add(Child(daily.gameObject, "profile" + day));
			daily.backGround.Add(Child<UITexture>(daily.gameObject, "background" + day).gameObject);
		}
	}

	static void Panel(GameObject parent, GameObject panel, string name)
	{
		panel.name = name;
		panel.transform.parent = parent.transform;
		panel.SetActive(false);
	}

	/// <summary>
	/// The object is returned so a call can be chained into Label or SetActive.
	/// </summary>
	static GameObject Button(GameObject button, GameObject parent, string name)
	{
		button.name = name;
		button.transform.parent = parent.transform;
		button.AddComponent<MainMenu>();
		return button;
	}

	/// <summary>A label on its button, showing its key's text.</summary>
	static void Label(UILabel label, GameObject button, string key)
	{
		label.transform.parent = button.transform;
		UILocalize localize = label.gameObject.AddComponent<UILocalize>();
		// With a null key, UILocalize keeps whatever key it already has.
		if (key != null) localize.key = key;
	}
}
