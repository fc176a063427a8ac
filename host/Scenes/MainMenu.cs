using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"MainMenu": the menu page, its buttons, the missions panel and the daily login.</summary>
	public static void BuildMainMenu()
	{
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		MainPage page = Make<MainPage>("MainPage", "MainMenuContainer");
		page.timeAttackButton.gameObject.AddComponent<BoxCollider>();
		page.LanguageLabel.gameObject.AddComponent<UILocalize>();
		Make<MissionManager>("MissionManager");
		Make<HomeSensorBG>("HomeSensorBG");
		Make<PresenterAnim>("PresenterAnim");
		Make<DailyMission>("DailyMission");
	}

	static void RegisterMenuPrefabs()
	{
		DailyMission daily = Prefab<DailyMission>("DailyRoot");
		for (int day = 0; day < 7; day++)
		{
			daily.profiles.Add(Child(daily.gameObject, "profile" + day));
			daily.backGround.Add(Child<UITexture>(daily.gameObject, "background" + day).gameObject);
		}
	}
}
