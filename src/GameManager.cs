using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a round of the play scene: launches the candy and the obstacles from the game data, counts
/// the time-attack clock down, raises the endless level, turns the power candies into the special
/// skins and, through ShowEndGame, saves the round and opens the end screen. Most of its state is
/// static, because the other scripts of the scene read and write it directly.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Values of modeGame: 0 time attack, 1 endless (the tournament), 2 tutorial. ProgressBar
	/// shows the clock in time attack, the experience in endless and the empty bar alone in the
	/// tutorial.
	/// </summary>
	public const int GAME_MODE_TIME_ATTACK = 0;
	public const int GAME_MODE_DOUBLE = 1;
	public const int GAME_MODE_SINGLE = 2;

	public static int modeGame = GAME_MODE_TIME_ATTACK;
	/// <summary>
	/// Rest of the time-attack clock in seconds; GameState sets it to 30 and shows "time up" at 0.
	/// </summary>
	public static float timeAttack = 30;
	public static bool paused = false;
	/// <summary>
	/// True while the skin changes at the start of a special mode; the hero stands still then.
	/// </summary>
	public static bool prepareForSpeccialMode = false;
	/// <summary>
	/// Set by EatCandy when a red, blue or purple power candy is eaten; cleared here once the
	/// special mode starts.
	/// </summary>
	public static bool enterRedCandy = false;
	public static bool enterBlueCandy = false;
	public static bool enterPurpleCandy = false;
	public static bool isNewRecord = false;
	public static int currenLevel = 1;
	public static float scoreBonus = 0;
	/// <summary>
	/// Stars reached in a time-attack round, with the progress toward the next star as the
	/// fraction: 1.5 is one star and half the way to the second.
	/// </summary>
	public static float starForStage = 0;
	public static int basePointforStar1 = 0;
	public static int basePointforStar2 = 0;
	public static int basePointforStar3 = 0;
	/// <summary>
	/// Endless mode: experience of the current level, and what the level needs to rise.
	/// </summary>
	public static int currentExperience = 0;
	public static int maxExperience = 0;

	// The round's counters, added to the profile ("prf ...") when the round ends.
	public static float meterRanPrf = 0;
	public static int heartLostPrf = 0;
	public static int tongueOutPrf = 0;
	public static int doubleMealPrf = 0;
	public static int tripleMealPrf = 0;
	public static int superMealPrf = 0;
	public static int candyEatenPrf = 0;
	public static int powerCandyPrf = 0;
	public static int candyBadPrf = 0;
	public static int comboPrf = 0;
	public static int rockDodPrf = 0;
	public static int spiderDodPrf = 0;
	public static int piranhaDodPrf = 0;
	public static int laydyBugPrf = 0;

	private static float secondsPlayed = 0;
	/// <summary>
	/// Set by ShowEndGame, so a round that ends twice (the hero dies while the time runs out) is
	/// saved once.
	/// </summary>
	private static bool isRoundOver = false;

	/// <summary>
	/// Nothing in the data gives the length of a special mode or of its skin change, so both are
	/// fixed here.
	/// </summary>
	private const float SPECIAL_MODE_TIME = 10f;
	private const float PREPARE_SPECIAL_MODE_TIME = 1f;

	private const string OBSTACLE_ROCK = "rock";
	private const string OBSTACLE_SPIDER = "spider";
	private const string OBSTACLE_PIRANHA = "piranha";
	private const string OBSTACLE_LADYBUG = "ladybug";

	/// <summary>
	/// Where a candy is taken from the pool, as the tutorial does; Candy.candyWithType then places
	/// it at the left edge.
	/// </summary>
	private static readonly Vector3 CANDY_GENERATE_POSITION = new Vector3 (-287.2983f, 252.7946f, -1f);

	public GameObject rockPrefab;
	public GameObject spiderPrefab;
	public GameObject ladyBugPrefab;

	private LevelModel mLevelModel;

	void Start () {
		StartRound ();
	}

	/// <summary>
	/// ScenceManager broadcasts this when the scene starts, so a round may start twice in a row;
	/// each start stops what the one before had launched.
	/// </summary>
	private void OnRestartGame () {
		StartRound ();
	}

	private void OnPauseGame () {
		paused = true;
	}

	private void OnResumeGame () {
		paused = false;
	}

	void Update () {
		if (!paused && !isRoundOver) {
			secondsPlayed += Time.deltaTime;

			// The clock stops at zero; GameState then shows "time up" and ends the round.
			if (modeGame == GAME_MODE_TIME_ATTACK && timeAttack > 0) {
				timeAttack -= Time.deltaTime;
				if (timeAttack < 0) {
					timeAttack = 0;
				}
			}
		}

		if (modeGame == GAME_MODE_DOUBLE && maxExperience > 0 && currentExperience >= maxExperience) {
			LevelUp ();
		}

		// EatCandy raises a flag only while no special skin is on, so one special mode runs at a
		// time.
		if (enterRedCandy) {
			enterRedCandy = false;
			StartSpecialMode ("red");
		} else if (enterBlueCandy) {
			enterBlueCandy = false;
			StartSpecialMode ("blue");
		} else if (enterPurpleCandy) {
			enterPurpleCandy = false;
			StartSpecialMode ("purple");
		}
	}

	private void StartRound () {
		StopAllCoroutines ();

		isRoundOver = false;
		paused = false;
		prepareForSpeccialMode = false;
		enterRedCandy = false;
		enterBlueCandy = false;
		enterPurpleCandy = false;
		isNewRecord = false;
		starForStage = 0;
		secondsPlayed = 0;

		meterRanPrf = 0;
		heartLostPrf = 0;
		tongueOutPrf = 0;
		doubleMealPrf = 0;
		tripleMealPrf = 0;
		superMealPrf = 0;
		candyEatenPrf = 0;
		powerCandyPrf = 0;
		candyBadPrf = 0;
		comboPrf = 0;
		rockDodPrf = 0;
		spiderDodPrf = 0;
		piranhaDodPrf = 0;
		laydyBugPrf = 0;

		foreach (STCountType countType in System.Enum.GetValues (typeof(STCountType))) {
			StatisticModel.INSTANCE.ClearCountType (countType, STRangeType.RANGE_GAME_START);
		}

		// The tutorial launches its own candy.
		if (modeGame == GAME_MODE_TIME_ATTACK) {
			StageModel stage = GameDataModel.INSTANCE.mStageModelList[StageItemScript.stageLevel - 1];
			basePointforStar1 = stage.mStar[0];
			basePointforStar2 = stage.mStar[1];
			basePointforStar3 = stage.mStar[2];

			StartCoroutine (LaunchStageCandy (stage));
			StartCoroutine (LaunchStageObstacles (stage));
		} else if (modeGame == GAME_MODE_DOUBLE) {
			currenLevel = 1;
			mLevelModel = new LevelModel (currenLevel.ToString (), GameDataModel.INSTANCE.xmlDoc);
			currentExperience = 0;
			maxExperience = mLevelModel.experienceForNewLevel;

			StartCoroutine (LaunchLevelCandy ());
			StartCoroutine (LaunchLevelObstacles ());
		}
	}

	/// <summary>
	/// The launches stop once the clock is out in time attack or the hero has no life left.
	/// </summary>
	private bool IsRoundGoingOn () {
		if (isRoundOver || LifeManager.life <= 0) {
			return false;
		}
		if (modeGame == GAME_MODE_TIME_ATTACK && timeAttack <= 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Waits the given seconds of play: time spent paused does not count.
	/// </summary>
	private IEnumerator WaitGameTime (float seconds) {
		float waited = 0;
		while (waited < seconds) {
			yield return null;
			if (!paused) {
				waited += Time.deltaTime;
			}
		}
	}

	#region Time attack
	/// <summary>
	/// One of the stage's candy sets, chosen at random, after each delayBetweenSets.
	/// </summary>
	private IEnumerator LaunchStageCandy (StageModel stage) {
		while (true) {
			yield return StartCoroutine (WaitGameTime (stage.delayBetweenSets));
			if (!IsRoundGoingOn ()) {
				yield break;
			}
			string setName = stage.mCandySet[Random.Range (0, stage.mCandySet.Count)];
			yield return StartCoroutine (LaunchCandySet (setName, stage.slowMotionRate));
		}
	}

	/// <summary>
	/// The stage's obstacle schedule, in order: each set follows the one before after its time.
	/// </summary>
	private IEnumerator LaunchStageObstacles (StageModel stage) {
		foreach (ObstaclesTimeAttackMode obstacle in stage.mObstacle) {
			yield return StartCoroutine (WaitGameTime (obstacle.timeDelay));
			if (!IsRoundGoingOn ()) {
				yield break;
			}
			yield return StartCoroutine (LaunchObstacleSet (obstacle.setMode));
		}
	}

	/// <summary>
	/// Each candy of the set waits its delay first; an entry without a candy type is only a pause.
	/// </summary>
	private IEnumerator LaunchCandySet (string setName, float speed) {
		CandySetList candySet = new CandySetList (setName, GameDataModel.INSTANCE.xmlDoc);
		foreach (CandySetItem item in candySet.candyList) {
			yield return StartCoroutine (WaitGameTime (item.delay));
			if (!IsRoundGoingOn ()) {
				yield break;
			}
			if (!string.IsNullOrEmpty (item.CandyType)) {
				Candy candy = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Candy> (CANDY_GENERATE_POSITION);
				candy.candyWithType (
					int.Parse (item.CandyType),
					speed,
					item.startingYPercent,
					item.startingYPercentRandom,
					item.forceYPercent,
					item.forceYPercentRandom,
					item.forceXPercent,
					item.forceXPercentRandom);
			}
		}
	}
	#endregion

	#region Endless
	/// <summary>
	/// One candy every candyFireDelay, its type drawn by the level's chances.
	/// </summary>
	private IEnumerator LaunchLevelCandy () {
		while (true) {
			yield return StartCoroutine (WaitGameTime (mLevelModel.candyFireDelay));
			if (!IsRoundGoingOn ()) {
				yield break;
			}
			Candy candy = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Candy> (CANDY_GENERATE_POSITION);
			candy.candyWithType (RandomCandyType (mLevelModel), mLevelModel.slowMotionRate);
		}
	}

	/// <summary>
	/// One of the level's obstacle sets, chosen at random, every obstacleFireDelay.
	/// </summary>
	private IEnumerator LaunchLevelObstacles () {
		while (true) {
			yield return StartCoroutine (WaitGameTime (mLevelModel.obstacleFireDelay));
			if (!IsRoundGoingOn ()) {
				yield break;
			}
			List<string> obstacleSets = mLevelModel.obstacleSets;
			yield return StartCoroutine (LaunchObstacleSet (obstacleSets[Random.Range (0, obstacleSets.Count)]));
		}
	}

	/// <summary>
	/// The group (point, bad, life or power candy) is drawn first by candyChancesMultiplier, then
	/// the candy within it by its own chance.
	/// </summary>
	private int RandomCandyType (LevelModel level) {
		float roll = Random.Range (0f, level.pointCandies + level.badCandies + level.lifeCandies + level.powerCandies);
		if (roll < level.pointCandies) {
			return RandomWeighted (
				new int[] { GameConfig.kCandyTypePoint1, GameConfig.kCandyTypePoint2, GameConfig.kCandyTypePoint5, GameConfig.kCandyTypeJelly1 },
				new float[] { level.point1, level.point2, level.point5, level.jelly1 });
		}
		roll -= level.pointCandies;
		if (roll < level.badCandies) {
			return RandomWeighted (
				new int[] { GameConfig.kCandyTypeBad1, GameConfig.kCandyTypeBad2 },
				new float[] { level.bad1, level.bad2 });
		}
		roll -= level.badCandies;
		if (roll < level.lifeCandies) {
			return GameConfig.kCandyTypeLife1;
		}
		return RandomWeighted (
			new int[] { GameConfig.kCandyTypeRedPower, GameConfig.kCandyTypeBluePower, GameConfig.kCandyTypePurplePower },
			new float[] { level.redPower, level.bluePower, level.purplePower });
	}

	private int RandomWeighted (int[] types, float[] chances) {
		float total = 0;
		foreach (float chance in chances) {
			total += chance;
		}
		float roll = Random.Range (0f, total);
		for (int i = 0; i < types.Length; i++) {
			if (roll < chances[i]) {
				return types[i];
			}
			roll -= chances[i];
		}
		return types[types.Length - 1];
	}

	/// <summary>
	/// The experience starts again from zero at each level. A level the data lacks keeps the data
	/// of the last level it has.
	/// </summary>
	private void LevelUp () {
		currenLevel++;
		LevelModel nextLevel = new LevelModel (currenLevel.ToString (), GameDataModel.INSTANCE.xmlDoc);
		if (nextLevel.candyFireDelay > 0) {
			mLevelModel = nextLevel;
		}
		currentExperience = 0;
		maxExperience = mLevelModel.experienceForNewLevel;

		Level levelPopup = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Level> (new Vector3 (GameConfig.screen_W / 2, GameConfig.screen_H / 2, -1f));
		levelPopup.loadMode (currenLevel);
	}
	#endregion

	#region Obstacles
	/// <summary>
	/// Each obstacle of the set waits its time first.
	/// </summary>
	private IEnumerator LaunchObstacleSet (string setName) {
		ObtaclesSetList obstacleSet = new ObtaclesSetList (setName, GameDataModel.INSTANCE.xmlDoc);
		foreach (ObstacleSetItem item in obstacleSet.obstacleList) {
			yield return StartCoroutine (WaitGameTime (item.time));
			if (!IsRoundGoingOn ()) {
				yield break;
			}
			LaunchObstacle (item);
		}
	}

	/// <summary>
	/// A rock without a position follows the hero; the other obstacles without one come at a
	/// random x. A ladybug always starts at the left edge.
	/// </summary>
	private void LaunchObstacle (ObstacleSetItem item) {
		switch (item.type) {
		case OBSTACLE_ROCK:
			Rock rock = (Instantiate (rockPrefab) as GameObject).GetComponent<Rock> ();
			if (item.positionXPercent == -1) {
				rock.rockFollowingHero ();
			} else {
				rock.rockAtPositionX (ObstaclePositionX (item));
			}
			break;
		case OBSTACLE_SPIDER:
			Spider spider = (Instantiate (spiderPrefab) as GameObject).GetComponent<Spider> ();
			spider.runSpiderAtPositionX (ObstaclePositionX (item));
			break;
		case OBSTACLE_PIRANHA:
			Piranha piranha = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Piranha> (GameObjectPool.INSTANCE.GetPiranhaPrefab ().transform.position);
			float positionX = ObstaclePositionX (item);
			// On the left half the piranha is flipped to face the middle of the screen.
			piranha.setInitialValuesWithPositionX (positionX, positionX < GameConfig.screen_W / 2);
			break;
		case OBSTACLE_LADYBUG:
			Instantiate (ladyBugPrefab);
			break;
		}
	}

	/// <summary>
	/// Percents are of the 1024-wide reference screen.
	/// </summary>
	private float ObstaclePositionX (ObstacleSetItem item) {
		float percent = item.positionXPercent;
		if (percent == -1) {
			percent = Random.Range (0f, 1f);
		} else if (item.positionXPercentRandom != -1) {
			percent += Random.Range (-item.positionXPercentRandom, item.positionXPercentRandom);
		}
		return percent * GameConfig.screen_W;
	}
	#endregion

	#region Special mode
	/// <summary>
	/// Hero swaps to the skin on beginChangeSkin and back to its own on finishChangeSkin.
	/// </summary>
	private void StartSpecialMode (string skin) {
		Hero.typeAnimation = skin;
		Hero.beginChangeSkin = true;
		StartCoroutine (RunSpecialMode ());
	}

	private IEnumerator RunSpecialMode () {
		prepareForSpeccialMode = true;
		yield return StartCoroutine (WaitGameTime (PREPARE_SPECIAL_MODE_TIME));
		prepareForSpeccialMode = false;
		yield return StartCoroutine (WaitGameTime (SPECIAL_MODE_TIME));
		Hero.finishChangeSkin = true;
	}
	#endregion

	#region End of round
	/// <summary>
	/// Called when the hero dies (Hero.cs) and when the time is up (GameState.cs). Adds the round
	/// to the profile and opens the end screen of the mode; a tutorial round goes back to the
	/// menu, as the finished tutorial does.
	/// </summary>
	public static void ShowEndGame () {
		if (isRoundOver) {
			return;
		}
		isRoundOver = true;
		// GameState hides the status bar for the round; the end screens count up its labels.
		UniversalBarManager.INSTANCE.gameObject.SetActive(true);

		if (modeGame == GAME_MODE_SINGLE) {
			Application.LoadLevel ("MainMenu");
			return;
		}

		int score = EatCandy.score;
		AddToProfile (GameConfig.PRF_CANDY_EATEN, candyEatenPrf);
		AddToProfile (GameConfig.PRF_CANDY_BAD, candyBadPrf);
		AddToProfile (GameConfig.PRF_CANDY_POWER, powerCandyPrf);
		AddToProfile (GameConfig.PRF_TOTAL_SCORE, score);
		AddToProfile (GameConfig.PRF_COMBOS, comboPrf);
		AddToProfile (GameConfig.PRF_DOUBLE_MEAL, doubleMealPrf);
		AddToProfile (GameConfig.PRF_TRIPLE_MEAL, tripleMealPrf);
		AddToProfile (GameConfig.PRF_SUPPER_MEAL, superMealPrf);
		AddToProfile (GameConfig.PRF_GAME, 1);
		AddToProfile (GameConfig.PRF_SECONDS, (int)secondsPlayed);
		AddToProfile (GameConfig.PRF_OUT_TOUGUE, tongueOutPrf);
		AddToProfile (GameConfig.PRF_HEART, heartLostPrf);
		AddToProfile (GameConfig.PRF_PIRANHA, piranhaDodPrf);
		AddToProfile (GameConfig.PRF_SPIDER, spiderDodPrf);
		AddToProfile (GameConfig.PRF_ROCK, rockDodPrf);
		AddToProfile (GameConfig.PRF_LADDY, laydyBugPrf);
		PlayerPrefs.SetFloat (GameConfig.PRF_RUN, PlayerPrefs.GetFloat (GameConfig.PRF_RUN) + meterRanPrf);

		// Nothing else counts games and seconds for the missions.
		StatisticModel.INSTANCE.AddAmount (1f, STCountType.COUNT_GAMES);
		StatisticModel.INSTANCE.AddAmount (secondsPlayed, STCountType.COUNT_SECONDS_PLAYED);
		// The missions' status was cached before the round; the end screen pays from it.
		MissionModelCal.INSTANCE.UpdateMissionNamesAndStatus ();

		// The round's coins with the "Xp_and_Coins" share that both end screens count up to; the
		// endless end screen adds the gold skin's bonus on what CoinModel keeps.
		int coins = EatCandy.mCoin + (int)(EatCandy.mCoin * PlayerPrefs.GetFloat ("Xp_and_Coins"));
		CoinModel.INSTANCE.SetCoinsInLevel (coins);
		PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, coins, true);

		if (modeGame == GAME_MODE_TIME_ATTACK) {
			starForStage = StarsForScore (score);
			string starKey = GameConfig.starForStage + StageItemScript.stageLevel.ToString ();
			if (starForStage > PlayerPrefs.GetFloat (starKey)) {
				PlayerPrefs.SetFloat (starKey, starForStage);
			}
			Application.LoadLevel ("EndGameTimeAttackScene");
		} else {
			isNewRecord = score > PlayerPrefs.GetInt (GameConfig.scoreForEnless);
			if (isNewRecord) {
				PlayerPrefs.SetInt (GameConfig.scoreForEnless, score);
			}
			Application.LoadLevel ("EndGameTouramentScence");
		}
	}

	private static void AddToProfile (string key, int amount) {
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + amount);
	}

	/// <summary>
	/// Whole stars for each threshold reached, and the way to the next one as the fraction: with
	/// thresholds 20, 40, 60 a score of 30 gives 1.5 and 60 or more gives 3.
	/// </summary>
	private static float StarsForScore (int score) {
		if (score >= basePointforStar3) {
			return 3;
		}
		if (score >= basePointforStar2) {
			return 2 + (float)(score - basePointforStar2) / (basePointforStar3 - basePointforStar2);
		}
		if (score >= basePointforStar1) {
			return 1 + (float)(score - basePointforStar1) / (basePointforStar2 - basePointforStar1);
		}
		return (float)score / basePointforStar1;
	}
	#endregion
}
