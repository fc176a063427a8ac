using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the play scene ("MainGame"): the endless and time-attack rounds, the
/// special candy, the tutorial, the pause menu and the round's counts.</summary>
public class PlayTests : GameTest
{
	[Fact]
	public void EndlessRoundScoresCatchesCountsCoinsAndEndsWhenTheHeartsRunOut()
	{
		StartRound(1, 0);
		Hero hero = Find<Hero>();
		float startX = hero.transform.localPosition.x;

		// Held and dragged right, the pad moves the chameleon right.
		Touch(20, new Vector3(3f, 0f, 0f));
		Assert.True(hero.transform.localPosition.x > startX);

		// After the intro the round throws candy. A tap fires the tongue; the candy it catches
		// scores and drops a coin that the chameleon collects.
		Host.Run(2f);
		Assert.NotNull(Find<Candy>());
		Touch(2, Vector3.zero);
		Host.Run(0.25f);
		Catch(Throw(GameConfig.kCandyTypePoint1));
		Host.Run(1f);
		Assert.Equal(1, EatCandy.score);
		Find<Coin>().SendMessage("OnTriggerEnter", hero.transform.Find("HitCoin").collider);
		Assert.Equal(1, EatCandy.mCoin);

		// A bad candy drops a heart, a life candy puts it back; two worse candies end the round.
		Eat(GameConfig.kCandyTypeBad1);
		Host.Step();
		Assert.True(hero.Heart1.rigidbody.useGravity);
		Eat(GameConfig.kCandyTypeLife1);
		Host.Step();
		Assert.False(hero.Heart1.rigidbody.useGravity);
		Eat(GameConfig.kCandyTypeBad2);
		Host.Step();
		Eat(GameConfig.kCandyTypeBad2);
		// A tap while the chameleon dies fires nothing and the end screen still comes.
		Host.Step();
		Touch(1, Vector3.zero);
		Host.Run(2.5f);
		Assert.Equal("EndGameTouramentScence", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TiltModeMovesByTheTiltATouchFiresTheTongueAndAMissLeavesTheMouthScoring()
	{
		StartRound(1, 1);
		Hero hero = Find<Hero>();
		float startX = hero.transform.localPosition.x;
		Assert.False(hero.tiltControl.activeSelf);

		Input.acceleration = new Vector3(-0.5f, 0f, 0f);
		Host.Step(10);
		Assert.True(hero.transform.localPosition.x < startX);
		Input.acceleration = Vector3.zero;
		Input.Tap(new Vector3(300f, 100f, 0f));
		Host.Run(0.2f);
		Assert.True(Tongue.Instance.transform.localScale.y > 0);

		// The shot catches nothing; a candy the mouth catches after it scores.
		Host.Run(0.5f);
		Eat(GameConfig.kCandyTypePoint1);
		Assert.Equal(1, EatCandy.score);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TimeAttackClockStartsWithTheBoughtBonusAndRunsOutIntoTheStageStars()
	{
		Setup(0, 1, 1);
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.COIN, 1000, true);
		GameScenes.Make<AudioManager>("AudioManager");
		mScript.Instance.BCheck.SetActive(false);
		mScript.Instance.UIEventListenerAwake();
		mScript.Instance.mContinueBtn.SendMessage("OnClick");
		Host.Step(2);
		Assert.Equal(0, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN));
		Assert.InRange(GameManager.timeAttack, 34.9f, 35f);

		// The launched candy is eaten until the first star's score; then the clock runs out.
		while (EatCandy.score < GameManager.basePointforStar1)
		{
			Host.Run(0.3f);
			EatFlying();
		}
		Host.Run(60f);
		Assert.Equal("EndGameTimeAttackScene", Application.loadedLevelName);
		Assert.True(GameManager.starForStage >= 1);
		Assert.Equal(GameManager.starForStage, PlayerPrefs.GetFloat("starForStage1"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RedCandyChangesTheSkinAndTheMusicThenChangesThemBack()
	{
		StartRound(1);
		Hero hero = Find<Hero>();
		AudioManager audio = AudioManager.Instance;

		Eat(GameConfig.kCandyTypeRedPower);
		Host.Step(2);
		Assert.Equal("red", Hero.typeAnimation);
		Assert.Equal("SMMainGame/body_red", hero.body.swappedTextures["SMMainGame/body_green"]);
		Assert.Same(audio.specialAudio_NeedForSpeedShotH, audio.audioSourceBG.clip);

		// Another power candy while the skin is on starts nothing.
		Eat(GameConfig.kCandyTypeBluePower);
		Host.Step(2);
		Assert.Equal("red", Hero.typeAnimation);

		Host.Run(12f);
		Assert.Equal("green", Hero.typeAnimation);
		Assert.DoesNotContain("SMMainGame/body_red", hero.body.swappedTextures.Values);
		Assert.Same(audio.mainAudio_MarchingBandFunH, audio.audioSourceBG.clip);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TutorialStepsAdvanceOnTapsMovesAndCatchesAndEndInTheMenu()
	{
		StartRound(2, 1);
		TutorialManager tutorial = Find<TutorialManager>();
		Assert.True(tutorial.moveHelp.activeSelf);

		Input.Tap(Vector3.zero);
		Host.Step();
		Assert.True(tutorial.sensorHelp.activeSelf);
		Input.acceleration = new Vector3(-0.5f, 0f, 0f);
		Host.Step(3);
		Input.acceleration = Vector3.zero;
		Assert.True(tutorial.eatHelp1.activeSelf);

		// Each catch step waits for its score; each help between them for a tap.
		foreach (GameObject help in new[] { tutorial.eatHelp2, tutorial.coinHelp, tutorial.badCandyHelp })
		{
			Input.Tap(Vector3.zero);
			Host.Step();
			while (!help.activeSelf)
			{
				Host.Run(0.5f);
				EatFlying();
			}
		}
		Input.Tap(Vector3.zero);
		Host.Run(12f);
		Assert.True(tutorial.finishHelp.activeSelf);
		Input.Tap(Vector3.zero);
		Host.Step(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseButtonStopsTheCandyInTheAirAndTheClockUntilResume()
	{
		StartRound(0);
		GameState state = Find<GameState>();
		Host.Run(3f);
		Candy candy = Throw(GameConfig.kCandyTypePoint1);
		Host.Step(5);
		AudioSource music = AudioManager.Instance.audioSourceBG;
		Assert.Same(AudioManager.Instance.mainAudio_MarchingBandFunH, music.clip);
		Assert.True(music.isPlaying);

		Tap(Find<Hero>().BtnPauseGame.gameObject);
		Assert.False(music.isPlaying);
		Assert.True(state.pauseObj.activeSelf);
		Assert.True(GameManager.paused);
		Assert.True(UniversalBarManager.INSTANCE.gameObject.activeSelf);
		Vector3 position = candy.transform.localPosition;
		float clock = GameManager.timeAttack;
		Host.Step(360);
		Assert.Equal(position, candy.transform.localPosition);
		Assert.Equal(clock, GameManager.timeAttack);

		TapPauseMenu("BtnResume");
		Host.Run(0.5f);
		Assert.False(state.pauseObj.activeSelf);
		Assert.NotEqual(position, candy.transform.localPosition);
		Assert.True(GameManager.timeAttack < clock);
		Assert.True(music.isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EscapeOpensThePauseMenuAndBackToMenuLeaves()
	{
		StartRound(0);
		Host.Run(3f);
		Input.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.True(Find<GameState>().pauseObj.activeSelf);

		TapPauseMenu("BtnBackMenu");
		Host.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RestartSpendsAHeartAndReloadsOrOpensTheHeartDialogWithoutOne()
	{
		StartRound(1);
		int hearts = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
		Eat(GameConfig.kCandyTypeBad1);
		Host.Step();
		Input.PressKey(KeyCode.Escape);
		Host.Step(2);
		TapPauseMenu("BtnRestart");
		Host.Step(2);
		Assert.Equal(hearts - 1, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART));
		Assert.Equal(3, LifeManager.life);
		Assert.False(GameManager.paused);

		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.HEART, 0, true);
		Input.PressKey(KeyCode.Escape);
		Host.Step(2);
		TapPauseMenu("BtnRestart");
		Host.Step();
		Assert.True(UniversalBarManager.INSTANCE.HeartDialogView.activeSelf);
		Assert.Equal(3, LifeManager.life);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChangeControlInTimeAttackSwitchesTheSavedModeAndThePad()
	{
		StartRound(0, 1);
		GameState state = Find<GameState>();
		Input.PressKey(KeyCode.Escape);
		Host.Step(2);
		Assert.Equal("ps-controls-1", state.controlSprTimeAttack.CurrentSprite.name);

		Tap(state.controlSprTimeAttack.gameObject);
		Assert.Equal(0, PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE));
		Assert.Equal("ps-controls-0", state.controlSprTimeAttack.CurrentSprite.name);
		Assert.True(state.tiltControl.activeSelf);

		// Back in the round the pad moves the chameleon.
		TapPauseMenu("BtnResume");
		Hero hero = Find<Hero>();
		float startX = hero.transform.localPosition.x;
		Touch(20, new Vector3(-3f, 0f, 0f));
		Assert.True(hero.transform.localPosition.x < startX);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RoundCountsReachTheMissionListTheMissionValuesAndTheProfile()
	{
		// A mission of the round (range 3, game start): eat 3 candies (count 1).
		Setup(1, 1, 1);
		PlayerPrefs.SetString("mission1", "3,1,False,3,50,10,0");
		Application.LoadLevel("MainGame");
		Host.Step(2);
		for (int i = 0; i < 3; i++) Eat(GameConfig.kCandyTypePoint1);
		Eat(GameConfig.kCandyTypeBad1);
		Host.Step();

		Input.PressKey(KeyCode.Escape);
		Host.Step(2);
		MissionMenu missions = Find<MissionMenu>();
		Assert.True(missions.checkBox_1_On.renderer.enabled);
		Assert.False(missions.checkBox_1_Off.renderer.enabled);
		TapPauseMenu("BtnResume");

		Eat(GameConfig.kCandyTypeBad2);
		Host.Step();
		Host.Run(2.5f);
		Assert.Equal("EndGameTouramentScence", Application.loadedLevelName);
		Assert.Equal(3, StatisticModel.INSTANCE.GetAmountFromCountType(STCountType.COUNT_CANDIES, STRangeType.RANGE_TOTAL));
		Assert.Equal(3, StatisticModel.INSTANCE.GetAmountFromCountType(STCountType.COUNT_HEARTS_LOST, STRangeType.RANGE_TOTAL));
		Assert.Equal(5, DataBase.Instance.missionValue.HundredCandys);
		Assert.Equal(2, DataBase.Instance.missionValue.Losing_10_Heart);
		Assert.Equal(5, PlayerPrefs.GetInt("prf candy"));
		Assert.Equal(2, PlayerPrefs.GetInt("prf candy bad"));
		Assert.Equal(3, PlayerPrefs.GetInt("prf heart"));
		Assert.Equal(EatCandy.score, PlayerPrefs.GetInt("prf total score"));
		Assert.Equal(1, PlayerPrefs.GetInt("prf game"));
		Assert.True(GameManager.isNewRecord);
		Assert.Equal(EatCandy.score, PlayerPrefs.GetInt(GameConfig.scoreForEnless));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ComboCounterAndMealPopupShowTheCatch()
	{
		StartRound(1);
		Combo combo = Find<Combo>();
		for (int i = 0; i < 6; i++) Eat(GameConfig.kCandyTypePoint1);
		Host.Step();
		Assert.True(combo.comboNumber.renderer.enabled);
		Assert.Equal("5", combo.comboNumber.text);
		Assert.Equal("x2", combo.multiSprite.CurrentSprite.name);
		Eat(GameConfig.kCandyTypeBad1);
		Host.Step();
		Assert.False(combo.comboNumber.renderer.enabled);

		// Two candies on one shot of the tongue are a double meal.
		Input.Tap(Vector3.zero);
		Host.Run(0.25f);
		Catch(Throw(GameConfig.kCandyTypePoint1));
		Catch(Throw(GameConfig.kCandyTypePoint2));
		// Another shot asked for while this one is out changes nothing.
		Tongue.Instance.StartCoroutine(Tongue.Instance.fireTongue(false, false));
		Host.Run(0.5f);
		Assert.Equal("double-meal", Find<CandyMode>().candyModeSprite.CurrentSprite.name);
		Assert.Equal(1, GameManager.doubleMealPrf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TimeAttackClockGainsOnEveryThirdCandyAndLosesOnBadOrMissedCandy()
	{
		StartRound(0);
		Host.Run(0.5f);
		float clock = GameManager.timeAttack;
		for (int i = 0; i < 3; i++) Eat(GameConfig.kCandyTypePoint1);
		Host.Step();
		Assert.InRange(GameManager.timeAttack, clock + 2.9f, clock + 3f);
		Assert.Equal("3seconds", Find<TimeMode>().timeModeSprite.CurrentSprite.name);

		clock = GameManager.timeAttack;
		Eat(GameConfig.kCandyTypeBad1);
		Assert.Equal(clock - 4f, GameManager.timeAttack);

		Candy missed = Throw(GameConfig.kCandyTypePoint1);
		missed.transform.localPosition = new Vector3(0f, -200f, 0f);
		clock = GameManager.timeAttack;
		Host.Step(2);
		Assert.InRange(GameManager.timeAttack, clock - 2.1f, clock - 2f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EndlessLevelRisesWithTheExperienceOfTheCandyEaten()
	{
		StartRound(1);
		for (int i = GameManager.maxExperience; i > 0; i--) Eat(GameConfig.kCandyTypePoint1);
		Host.Step();
		Assert.Equal(2, GameManager.currenLevel);
		Assert.Equal("2", Find<Level>().num1.text);
		Assert.Equal(0, GameManager.currentExperience);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RockPiranhaAndLadybugEachTakeAHeart()
	{
		StartRound(1);
		Hero hero = Find<Hero>();
		Collider body = hero.transform.Find("HitCoin").collider;

		// The endless round's first obstacle: a rock that follows the hero, then its big rock.
		Host.Run(12.5f);
		Assert.NotNull(Find<Rock>());
		while (Find<BigRock>() == null) Host.Step();
		Find<BigRock>().SendMessage("OnTriggerEnter", body);
		Host.Step();
		Assert.Equal(2, LifeManager.life);

		// A piranha leaping at the hero's place, and a ladybug that reaches the hearts.
		Piranha piranha = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Piranha>(Vector3.zero);
		piranha.setInitialValuesWithPositionX(hero.transform.localPosition.x, true);
		Host.Run(2.2f);
		Assert.Equal(1, LifeManager.life);
		Object.Instantiate(Find<GameManager>().ladyBugPrefab);
		Host.Run(12f);
		Assert.Equal(0, LifeManager.life);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DodgedRocksAndPiranhasReachTheProfileAndHitOnesDoNot()
	{
		StartRound(1);
		Hero hero = Find<Hero>();
		float x = hero.transform.localPosition.x;
		GameObject rockPrefab = Find<GameManager>().rockPrefab;
		System.Action<float> drop = at => ((GameObject)Object.Instantiate(rockPrefab)).GetComponent<Rock>().rockAtPositionX(at);

		// A rock that hits the chameleon, then two that fall past it. Its four stones fall first,
		// each with its own sprite.
		drop(x);
		var stones = new System.Collections.Generic.Dictionary<Stone, string>();
		while (Find<BigRock>() == null)
		{
			Host.Step();
			foreach (Stone stone in Object.FindObjectsOfType(typeof(Stone))) stones[stone] = stone.stoneSprite.CurrentSprite.name;
		}
		Assert.Equal(4, stones.Values.Distinct().Count());
		Host.Step();
		Find<BigRock>().SendMessage("OnTriggerEnter", hero.transform.Find("HitCoin").collider);
		Host.Run(1f);
		drop(x - 400f);
		drop(x + 300f);
		Host.Run(3f);

		// A piranha leaping at the chameleon and two leaping far from it.
		foreach (float at in new[] { x, x - 400f, x + 300f })
			GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Piranha>(Vector3.zero).setInitialValuesWithPositionX(at, true);
		Host.Run(2.5f);
		Assert.Equal(1, LifeManager.life);

		Eat(GameConfig.kCandyTypeBad1);
		Host.Run(2.5f);
		Assert.Equal(2, PlayerPrefs.GetInt(GameConfig.PRF_ROCK));
		Assert.Equal(2, PlayerPrefs.GetInt(GameConfig.PRF_PIRANHA));
		Assert.Equal(2, DataBase.Instance.missionValue.DodgeStone_5);
		Assert.Equal(2, DataBase.Instance.missionValue.DodgePiranha_10);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LadybugWeavesWithinItsFlightZoneOnItsWayToTheHearts()
	{
		StartRound(1);
		Transform bug = ((GameObject)Object.Instantiate(Find<GameManager>().ladyBugPrefab)).transform;
		Host.Step();
		float start = bug.localPosition.y;
		float high = start;
		// Before it reaches the hearts it rises from its start into its zone and stays there.
		for (int i = 0; i < 240; i++)
		{
			Host.Step();
			Assert.True(bug.localPosition.y >= start && bug.localPosition.y < 730f, "y " + bug.localPosition.y);
			high = Mathf.Max(high, bug.localPosition.y);
		}
		Assert.True(high > start);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PoolHandsEachObjectOutOnceAndANewerPoolCacherAndTongueStayReachable()
	{
		StartRound(1);
		// A pooled candy destroyed elsewhere; the next two candies are two objects.
		Candy pooled = Throw(GameConfig.kCandyTypePoint1);
		pooled.DestroyOrPutOnPool();
		Object.Destroy(pooled.gameObject);
		Host.Step();
		Assert.NotSame(Throw(GameConfig.kCandyTypePoint1), Throw(GameConfig.kCandyTypePoint1));

		// Newer ones take the places of the old ones, which go at the end of the frame.
		GameObjectPool pool = GameScenes.Make<GameObjectPool>("GameObjectPool");
		GameObjectCacher cacher = GameScenes.Make<GameObjectCacher>("GameObjectCacher");
		Tongue tongue = GameScenes.Make<Tongue>("Tongue");
		Host.Step();
		Assert.Same(pool, GameObjectPool.INSTANCE);
		Assert.Same(cacher, GameObjectCacher.INSTANCE);
		Assert.Same(tongue, Tongue.Instance);
		Assert.Empty(Host.Exceptions);
	}

	// ---- helpers ------------------------------------------------------------------------

	/// <summary>The play scene loaded in a mode, with the saved control mode (0 pad, 1 tilt). The
	/// other scenes are left unbuilt: a test ends at their load.</summary>
	static void StartRound(int mode, int control = 1, int stage = 1)
	{
		Setup(mode, control, stage);
		Application.LoadLevel("MainGame");
		Host.Step(2);
	}

	static void Setup(int mode, int control, int stage)
	{
		GameScenes.Register();
		foreach (string scene in Host.Scenes.Keys.Where(name => name != "MainGame").ToList())
			Host.Scenes.Remove(scene);
		GameScenes.BuildKeptObjects();
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE, control, true);
		GameManager.modeGame = mode;
		StageItemScript.stageLevel = stage;
	}

	/// <summary>Every candy in flight reaches the mouth.</summary>
	static void EatFlying()
	{
		foreach (Candy candy in Object.FindObjectsOfType(typeof(Candy)))
			Find<EatCandy>().SendMessage("OnTriggerEnter", candy.collider);
	}

	/// <summary>A finger down for some frames, moving by the step each frame, then lifted.</summary>
	static void Touch(int frames, Vector3 step)
	{
		Input.Tap(new Vector3(300f, 100f, 0f), false);
		Host.Step();
		for (int i = 0; i < frames; i++) { Input.mousePosition += step; Host.Step(); }
		Input.Release();
		Host.Step();
	}

	/// <summary>A candy of the type thrown from the pool as the game throws it.</summary>
	static Candy Throw(int type)
	{
		Candy candy = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Candy>(Vector3.zero);
		candy.candyWithType(type);
		return candy;
	}

	/// <summary>A thrown candy of the type reaches the mouth.</summary>
	static void Eat(int type)
	{
		Find<EatCandy>().SendMessage("OnTriggerEnter", Throw(type).collider);
	}

	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	static void TapPauseMenu(string button)
	{
		Tap(Find<GameState>().pauseObj.transform, button);
	}

	/// <summary>The extended tongue touches the candy (both get the trigger), which then reaches the mouth.</summary>
	static void Catch(Candy candy)
	{
		Hero hero = Find<Hero>();
		candy.transform.localPosition = hero.transform.localPosition + new Vector3(10f, 200f, 0f);
		Tongue.Instance.SendMessage("OnTriggerEnter", candy.collider);
		candy.SendMessage("OnTriggerEnter", Tongue.Instance.collider);
		Find<EatCandy>().SendMessage("OnTriggerEnter", candy.collider);
	}
}
