using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"MainGame": the play scene.</summary>
	public static void BuildMainGame()
	{
		Make<GameObjectCacher>("GameObjectCacher");
		GameObjectPool pool = Make<GameObjectPool>("GameObjectPool");
		pool.CandyPrefab = Prefab<Candy>("MainGame/Candy").gameObject;
		pool.LevelUpPrefab = Prefab<Level>("MainGame/LevelUp").gameObject;
		pool.CandyMode = Prefab<CandyMode>("MainGame/CandyMode").gameObject;
		pool.TimeMode = Prefab<TimeMode>("MainGame/TimeMode").gameObject;
		pool.CoinPrefab = Prefab<Coin>("MainGame/Coin").gameObject;
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		Make<HUDRootScript>("HUDRoot", "HUDRoot");
		foreach (string tag in new[] { "EmptyProgressBarCamera", "FullProgressBarCamera", "WhiteProgressBarCamera" })
			Make<tk2dCamera>(tag, tag);
		Make<ProgressBar>("ProgressBar");
		Make<BackGround>("BackGround");
		Make<SenSorBackGround>("SenSorBackGround");
		Make<Hero>("Hero");
		Make<Dpad>("Dpad");
		Make<Tongue>("Tongue");
		Make<EatCandy>("EatCandy");
		Make<Combo>("Combo");
		LifeManager lives = Make<LifeManager>("LifeManager");
		lives.life1 = Heart("Life1");
		lives.life2 = Heart("Life2");
		lives.life3 = Heart("Life3");
		GameManager manager = Make<GameManager>("GameManager");
		Rock rock = Prefab<Rock>("MainGame/Rock");
		rock.mStone = Prefab<Stone>("MainGame/Stone").gameObject;
		rock.bigRock = Prefab<BigRock>("MainGame/BigRock").gameObject;
		manager.rockPrefab = rock.gameObject;
		manager.spiderPrefab = Prefab<Spider>("MainGame/Spider").gameObject;
		manager.ladyBugPrefab = Prefab<LadyBug>("MainGame/LadyBug").gameObject;
		Make<MissionMenu>("MissionMenu");
		Make<GameState>("GameState");
		Make<TutorialManager>("TutorialManager");
		Make<ScenceManager>("ScenceManager");
	}

	static void RegisterGamePrefabs()
	{
		Prefab<Piranha>("MainGame/Piranha");
	}

	/// <summary>A heart of the play scene: held in its slot (no gravity) until a life is lost.</summary>
	static GameObject Heart(string name)
	{
		Life life = Make<Life>(name);
		life.gameObject.AddComponent<Rigidbody>().useGravity = false;
		life.gameObject.AddComponent<BoxCollider>();
		return life.gameObject;
	}
}
