using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"MainGame": the play scene.</summary>
	public static void BuildMainGame()
	{
		Make<Camera>("Main Camera", "MainCamera");
		Make<GameObjectCacher>("GameObjectCacher");
		GameObjectPool pool = Make<GameObjectPool>("GameObjectPool");
		pool.CandyPrefab = CandyPrefab().gameObject;
		pool.LevelUpPrefab = Prefab<Level>("MainGame/LevelUp").gameObject;
		pool.CandyMode = Prefab<CandyMode>("MainGame/CandyMode").gameObject;
		pool.TimeMode = Prefab<TimeMode>("MainGame/TimeMode").gameObject;
		pool.CoinPrefab = CoinPrefab().gameObject;
		AudioManager audio = Make<AudioManager>("AudioManager");
		audio.audioSourceBG.clip = audio.mainAudio_MarchingBandFunH;
		Make<TaskLoader>("TaskLoader");
		Make<HUDRootScript>("HUDRoot", "HUDRoot");
		foreach (string tag in new[] { "EmptyProgressBarCamera", "FullProgressBarCamera", "WhiteProgressBarCamera" })
			Make<tk2dCamera>(tag, tag);
		Make<ProgressBar>("ProgressBar");
		Make<BackGround>("BackGround");
		Make<SenSorBackGround>("SenSorBackGround");

		// The pad: its knob rests at x 8 and is the object Hero reads (CachedGameObjectName.DPAD).
		Dpad dpad = Make<Dpad>("Dpad");
		dpad.dPad.transform.localPosition = new Vector3(8f, 0f, 0f);
		dpad.dPad.gameObject.AddComponent<CacheableDpad>();

		// The chameleon: it moves by its own CharacterController; its body is the "HitCoin" zone
		// that coins and the big rock touch; the tongue and the mouth (EatCandy) are its children.
		Hero hero = Make<Hero>("Hero");
		hero.transform.localPosition = new Vector3(499f, 100f, 0f);
		hero.speedMove = 600f;
		hero.controller = hero.gameObject.AddComponent<CharacterController>();
		hero.tiltControl = dpad.gameObject;
		hero.dpadParticle = Prefab<DpadParticle>("MainGame/DpadParticle").gameObject;
		Child<BoxCollider>(hero.gameObject, "HitCoin").gameObject.tag = "HitCoin";
		Tongue tongue = Make<Tongue>("Tongue");
		tongue.tag = "Tongue";
		tongue.gameObject.AddComponent<BoxCollider>();
		tongue.transform.parent = hero.transform;
		tongue.transform.localScale = new Vector3(1f, 0f, 1f);
		tongue.tongueObj = tongue.gameObject;
		tongue.heroObj = hero.gameObject;
		hero.tongue = tongue.gameObject;
		EatCandy mouth = Make<EatCandy>("EatCandy");
		mouth.gameObject.AddComponent<BoxCollider>();
		mouth.transform.parent = hero.transform;
		mouth.HeroPosition = hero.gameObject;

		Make<Combo>("Combo");
		LifeManager lives = Make<LifeManager>("LifeManager");
		hero.Heart1 = lives.life1 = Heart("Life1");
		hero.Heart2 = lives.life2 = Heart("Life2");
		hero.Heart3 = lives.life3 = Heart("Life3");
		GameManager manager = Make<GameManager>("GameManager");
		manager.rockPrefab = RockPrefab().gameObject;
		manager.spiderPrefab = SpiderPrefab().gameObject;
		LadyBug ladyBug = Prefab<LadyBug>("MainGame/LadyBug");
		ladyBug.tag = "LadyBug";
		ladyBug.gameObject.AddComponent<BoxCollider>();
		manager.ladyBugPrefab = ladyBug.gameObject;
		Make<MissionMenu>("MissionMenu");
		GameState state = Make<GameState>("GameState");
		state.tiltControl = dpad.gameObject;
		PauseMenu(state, hero);
		// The tutorial's help popups stay hidden until their step shows them.
		TutorialManager tutorial = Make<TutorialManager>("TutorialManager");
		foreach (GameObject help in new[] { tutorial.moveHelp, tutorial.dragHelp, tutorial.sensorHelp, tutorial.dragDescriptionHelp,
			tutorial.eatHelp1, tutorial.eatDescription1, tutorial.eatHelp2, tutorial.eatDescription2, tutorial.coinHelp,
			tutorial.badCandyHelp, tutorial.finishHelp })
			help.SetActive(false);
		Make<ScenceManager>("ScenceManager");
	}

	/// <summary>The pause button (2D Toolkit) and the pause menu: its mode panels, its buttons and
	/// the swinging tilt hint (SenSorHelp), whose OnPauseGame stops time while the menu is open.</summary>
	static void PauseMenu(GameState state, Hero hero)
	{
		Tk2dTap(hero.BtnPauseGame, state.gameObject, "OnPause");
		foreach (GameObject panel in new[] { state.timeAttackMenuObj, state.enlessModeMenuObj, state.toturialMenuObj })
			panel.transform.parent = state.pauseObj.transform;
		Tk2dTap(Child<tk2dButton>(state.pauseObj, "BtnResume"), state.gameObject, "OnResume");
		Tk2dTap(Child<tk2dButton>(state.pauseObj, "BtnRestart"), state.gameObject, "OnRestart");
		Tk2dTap(Child<tk2dButton>(state.pauseObj, "BtnBackMenu"), state.gameObject, "OnBackMenu");
		Tk2dTap(state.controlSprTimeAttack.gameObject.AddComponent<tk2dButton>(), state.gameObject, "OnChangeControl");
		state.controlSprTimeAttack.transform.parent = state.timeAttackMenuObj.transform;
		Child<SenSorHelp>(state.pauseObj, "SenSorHelp");
	}

	static void Tk2dTap(tk2dButton button, GameObject target, string message)
	{
		button.targetObject = target;
		button.messageName = message;
	}

	static void RegisterGamePrefabs()
	{
		Piranha piranha = Prefab<Piranha>("MainGame/Piranha");
		piranha.xBgSprite = Prefab<Xbg>("MainGame/XBg").gameObject;
	}

	/// <summary>A candy: tagged and with a collider for the tongue and the mouth; its burst and "-2" popups.</summary>
	static Candy CandyPrefab()
	{
		Candy candy = Prefab<Candy>("MainGame/Candy");
		candy.tag = "Candy";
		candy.gameObject.AddComponent<BoxCollider>();
		candy.particleObj = Prefab<Particle>("MainGame/Particle").gameObject;
		candy.sub2ScoreObj = Prefab<SubScore>("MainGame/SubScore").gameObject;
		return candy;
	}

	/// <summary>A coin: thrown by its Rigidbody, collected by its collider, with its "+1"/"+5" popup.</summary>
	static Coin CoinPrefab()
	{
		Coin coin = Prefab<Coin>("MainGame/Coin");
		coin.gameObject.AddComponent<Rigidbody>();
		coin.gameObject.AddComponent<BoxCollider>().enabled = false;
		coin.coinColectionObj = Prefab<CoinColection>("MainGame/CoinColection").gameObject;
		return coin;
	}

	/// <summary>A falling rock: four stones, then the big rock that hits what it touches.</summary>
	static Rock RockPrefab()
	{
		Rock rock = Prefab<Rock>("MainGame/Rock");
		rock.transform.localPosition = new Vector3(0f, 768f, 0f);
		rock.mStone = Prefab<Stone>("MainGame/Stone").gameObject;
		BigRock bigRock = Prefab<BigRock>("MainGame/BigRock");
		bigRock.gameObject.AddComponent<BoxCollider>();
		bigRock.xBgSprite = Prefab<Xbg>("MainGame/XBg").gameObject;
		rock.bigRock = bigRock.gameObject;
		return rock;
	}

	/// <summary>A spider: it drops from the top by its own CharacterController and spins a web ("Web").</summary>
	static Spider SpiderPrefab()
	{
		Spider spider = Prefab<Spider>("MainGame/Spider");
		spider.transform.localPosition = new Vector3(0f, 1030f, 0f);
		spider.controller = spider.gameObject.AddComponent<CharacterController>();
		spider.SpiderObj = spider.gameObject;
		spider.webHit.tag = "Web";
		spider.webHit.AddComponent<BoxCollider>();
		spider.webHit.AddComponent<Web>();
		return spider;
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
