using System;
using UnityEngine;

/// <summary>
/// The scenes of the game, built as the editor's scene files would hold them: each builder creates
/// that scene's root scripts (their serialized fields filled with blank placeholders by Host.Create)
/// and wires the few children and prefabs that their Start needs. No scene file exists; these are
/// read from the scripts. The other parts of this class live in Scenes/*.cs, one file a scene.
/// </summary>
public static partial class GameScenes
{
	public static void Register()
	{
		Host.Scenes["MainMenu"] = BuildMainMenu;
		Host.Scenes["MainGame"] = BuildMainGame;
		Host.Scenes["StageScene"] = BuildStageScene;
		Host.Scenes["TouramentScene"] = () => { BuildShop(); BuildSocial(); };
		Host.Scenes["EndGameTimeAttackScene"] = BuildEndGameTimeAttack;
		Host.Scenes["EndGameTouramentScence"] = BuildEndGameTournament;
		Host.Scenes["EndGameDialogWithUnlockedChameleons"] = () => BuildEndGameDialog(true);
		Host.Scenes["EndGameDialogNoUnlockedChameleons"] = () => BuildEndGameDialog(false);
		RegisterMenuPrefabs();
		RegisterGamePrefabs();
		RegisterSocialPrefabs();
	}

	/// <summary>The first scene: RootSceneScript and the objects that outlive the scene loads.</summary>
	public static void BuildFirstScene()
	{
		BuildKeptObjects();
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		Make<RootSceneScript>("RootScene");
	}

	/// <summary>Objects kept across loads (DontDestroyOnLoad in their Awake, or reached from every scene).</summary>
	public static void BuildKeptObjects()
	{
		Make<mScript>("mScript");
		Make<DataBase>("DataBase");
		// DataBase's Awake made the menu's daily panel (DailyMission.Instance) here, where no menu is;
		// the menu makes its own on load, which is the one that shows the day's login.
		UnityEngine.Object.DestroyImmediate(DailyMission.Instance.gameObject);
		Make<CallBackReceiver>("CallBackReceiver");
		UniversalBarManager bar = Make<UniversalBarManager>("UniversalBar", "UniversalBar");
		BuildBarDialogButtons(bar);
		StatusBarScript status = Host.Add<StatusBarScript>(bar.gameObject);
		for (int i = 1; i <= 5; i++)
		{
			GameObject heart = Child(status.heartView, i.ToString());
			heart.AddComponent<UISprite>();
			Disabled(heart.AddComponent<TweenPosition>());
			Disabled(heart.AddComponent<TweenScale>());
			Disabled(heart.AddComponent<TweenAlpha>());
		}
	}

	/// <summary>The buttons of the bar's dialogs: a UniversalBarBtn on each, named as its OnClick expects.</summary>
	static void BuildBarDialogButtons(UniversalBarManager bar)
	{
		for (int i = 1; i <= 5; i++) Child<UniversalBarBtn>(bar.CoinDialogView, "Coin " + i);
		for (int i = 1; i <= 6; i++) Child<UniversalBarBtn>(bar.DiamondDialogView, "Diamond " + i);
		Child<UniversalBarBtn>(bar.DiamondDialogView, "NoAdsBtn");
		Child<UniversalBarBtn>(bar.HeartDialogView, "X5HeartBtn");
		Child<UniversalBarBtn>(bar.HeartDialogView, "UnlimitedHeartBtn");
		foreach (GameObject dialog in new[] { bar.HeartDialogView, bar.CoinDialogView, bar.DiamondDialogView })
			Child<UniversalBarBtn>(dialog, "CloseBtn");
	}

	// ---- helpers ------------------------------------------------------------------------

	public static T Make<T>(string name, string tag = null) where T : Component
	{
		T c = Host.Create<T>(name);
		if (tag != null) c.gameObject.tag = tag;
		return c;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>A button (NGUI's UIButtonMessage) whose tap sends the function to the target.</summary>
	public static GameObject Tap(GameObject parent, string name, GameObject target, string function)
	{
		return Tap(Child(parent, name), target, function);
	}

	public static GameObject Tap(GameObject button, GameObject target, string function)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return button;
	}

	/// <summary>A tween a scene holds switched off: it runs only when the script plays it.</summary>
	public static T Disabled<T>(T tween) where T : Behaviour
	{
		tween.enabled = false;
		return tween;
	}

	/// <summary>A prefab asset with T on it (no lifecycle until it is instantiated).</summary>
	public static T Prefab<T>(string name) where T : Component
	{
		return Host.CreatePrefab<T>(name);
	}
}
