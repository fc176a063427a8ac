/*
 * Runs the tutorial as a numbered state machine held in the static currentState, from 0 to 10.
 * checkState does the entry work for the state just reached: it shows or destroys help popups and
 * starts or stops candy-spawning coroutines. OnUpdate, driven by the GamePause base, polls exit
 * conditions: a click for states 0, 2, 4, 6 and 8, hero movement for 1, and score thresholds for
 * 3, 5 and 7; at state 10 a click loads MainMenu. The spawn coroutines also advance the state when
 * they finish, and their waits respect the inherited mIsGamePaused flag.
 */
using UnityEngine;
using System.Collections;

//------------------------------------------
// Control state of Tutorial Mode
//------------------------------------------
public class TutorialManager : GamePause
{
	private const float kDefaultInputValue = -1f;
	/// <summary>
	/// It is static, so it outlives the instance; Start and OnRestartGame reset it to 0 before the
	/// first checkState.
	/// </summary>
	public static int currentState;
	public GameObject candyObj;
	private float speedCandyMove;
	public GameObject moveHelp;
	public GameObject dragHelp;
	public GameObject sensorHelp;
	public GameObject dragDescriptionHelp;
	public GameObject eatHelp1;
	public GameObject eatDescription1;
	public GameObject eatHelp2;
	public GameObject eatDescription2;
	public GameObject coinHelp;
	public GameObject badCandyHelp;
	public GameObject finishHelp;
	public GameObject controlHelpClose;
	public GameObject dragHelpClose;
	public GameObject eatStep1Close;
	public GameObject eatStep2Close;
	public GameObject finishHelpClose;
	public GameObject badHelpClose;
	public GameObject coinHelpClose;
	public static bool isShowPopUp = false;

	void Start ()
	{
		// Only mode 2 runs the tutorial; in the other modes its object goes inactive, so its
		// popup flag blocks no pause and no OnRestartGame or OnUpdate runs its steps.
		isShowPopUp = GameManager.modeGame == 2;
		gameObject.SetActive(isShowPopUp);
		if(GameManager.modeGame == 2)
		{
			currentState = 0;
			checkState();

			// Passed to every spawned candy through candyWithType.
			speedCandyMove = 1f;
		}
	}

	protected override void OnUpdate()
	{
		switch(currentState)
		{
		case 1:
		{
			GameObject hero = GameObjectCacher.INSTANCE.GetCachedGameObject (CachedGameObjectName.HERO);

			// Moving the hero outside the x band 493..505, for example to 506 or 492, completes
			// the control step.
			if (hero.transform.localPosition.x > 505 || hero.transform.localPosition.x < 493) {
				currentState++;
				checkState ();
			}
			break;
		}
		case 3:
		{
			// Thresholds are cumulative across states: the score must exceed 1, then 3, then 4.
			if(EatCandy.score > 1)
			{
				currentState++;
				checkState();
			}
			break;
		}
		case 5:
		{
			if(EatCandy.score > 3)
			{
				currentState++;
				checkState();
			}
			break;
		}
		case 7:
		{
			if(EatCandy.score > 4)
			{
				currentState++;
				checkState();
			}
			break;
		}
		case 0:
		case 2:
		case 4:
		case 6:
		case 8:
		{
			if(Input.GetMouseButtonDown(0))
			{
				currentState++;
				checkState();
			}
			break;
		}
		case 10:
		{
			if(Input.GetMouseButtonDown(0))
			{
				// State 10 never increments here; a click calls countTuto(false) when an mScript
				// instance exists, then loads MainMenu.
				if(mScript.Instance != null)
				{
					mScript.Instance.countTuto(false);
				}

				Application.LoadLevel("MainMenu");
			}
			break;
		}
		};
	}

	/// <summary>
	/// Runs the entry actions for the state just set. Any value outside 0..10, such as 11 from
	/// decreaseState at state 10, loads MainMenu.
	/// </summary>
	void checkState()
	{
		switch(currentState)
		{
		case 0:
			isShowPopUp = true;
			// States 1 and 2 read the control mode again to decide which popup to destroy, relying
			// on the same answer.
			if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1)
			{
				Utility.SetActive(moveHelp, true);
				AnimationWithGameObject(moveHelp, controlHelpClose);
			}
			else
			{
				Utility.SetActive(dragHelp, true);
				AnimationWithGameObject(dragHelp, dragHelpClose);
			}
			break;
		case 1:
			if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1)
			{
				Destroy(moveHelp);
				moveHelp = null;
			}
			else
			{
				Destroy(dragHelp);
				dragHelp = null;
			}

			if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1)
			{
				Utility.SetActive(sensorHelp, true);
			}
			else
			{
				Utility.SetActive(dragDescriptionHelp, true);
			}
			break;
		case 2:
			if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1)
			{
				Destroy(sensorHelp);
				sensorHelp = null;
			}
			else
			{
				Destroy(dragDescriptionHelp);
				dragDescriptionHelp = null;
			}

			Utility.SetActive(eatHelp1, true);
			AnimationWithGameObject(eatHelp1, eatStep1Close);
			break;
		case 3:
			isShowPopUp = false;
			Destroy(eatHelp1);
			Utility.SetActive(eatDescription1, true);
			// Two exits race from here: reaching the score threshold makes state 4 stop this
			// coroutine, while finishing all spawns advances the state from inside it.
			StartCoroutine("spawnCandyAll");
			break;
		case 4:
			Destroy(eatDescription1);
			eatDescription1 = null;
			StopAllCoroutines();
			Utility.SetActive(eatHelp2, true);
			AnimationWithGameObject(eatHelp2, eatStep2Close);
			break;
		case 5:
			Destroy(eatHelp2);
			eatHelp2 = null;
			Utility.SetActive(eatDescription2, true);
			StartCoroutine("spawnCandyAll");
			break;
		case 6:
			Destroy(eatDescription2);
			eatDescription2 = null;
			StopAllCoroutines();
			Utility.SetActive(coinHelp, true);
			AnimationWithGameObject(coinHelp, coinHelpClose);
			break;
		case 7:
			Destroy(coinHelp);
			coinHelp = null;
			StartCoroutine("spawnCandyAll");
			break;
		case 8:
			StopAllCoroutines();
			Utility.SetActive(badCandyHelp, true);
			AnimationWithGameObject(badCandyHelp, badHelpClose);
			break;
		case 9:
			StopAllCoroutines();
			Destroy(badCandyHelp);
			StartCoroutine("spawnCandyBad");
			break;
		case 10:
			StopAllCoroutines();
			Utility.SetActive(finishHelp, true);
			AnimationWithGameObject(finishHelp, finishHelpClose);

			break;
		default:
			Application.LoadLevel("MainMenu");
			break;
		}


	}

	void AnimationWithGameObject(GameObject go, GameObject close)
	{
		// Hides only the close object; go is left as it is.
		close.SetActive(false);
	}

	public void decreaseState ()
	{
		// Ignored while paused; otherwise advances one state, as the polled conditions do.
		if (mIsGamePaused == false) {
			currentState++;
			checkState ();
		}
	}

	// param == 1 (CandyNomal)
	// param == 4 (BadCandy)
	void spawnCandyWithType(int candyType)
	{
		// Every launch parameter is passed as kDefaultInputValue, -1; Candy decides how
		// candyWithType treats it.
		float startingY 		= kDefaultInputValue;
		float startingYRandom 	= kDefaultInputValue;
		float forceY 			= kDefaultInputValue;
		float forceYRandom 		= kDefaultInputValue;
		float forceX 			= kDefaultInputValue;
		float forceXRandom 		= kDefaultInputValue;

		Vector3 generatePositionOffset = new Vector3 (-287.2983f, 252.7946f, -1f);
		Candy candy = GameObjectPool.INSTANCE.GenerateGameObjectFromPool<Candy> (generatePositionOffset);
		candy.candyWithType(
			candyType, 
			speedCandyMove,
			startingY,
			startingYRandom,
			forceY,
			forceYRandom,
			forceX,
			forceXRandom);
	}

	IEnumerator spawnCandyAll ()
	{
		// i runs from 1 to 19, so 19 candies spawn 2.5 s apart, at least 47.5 s of scaled time
		// before the state advances.
		for (int i = 1; i < 20; i++)
		{
			yield return new WaitForSeconds(2.5f);
			// After each wait, holds until mIsGamePaused clears, so no candy spawns during a
			// pause.
			yield return SyncWithGamePause();
			spawnCandyWithType(GameConfig.kCandyTypePoint1);
		}

		currentState++;
		checkState();
	}

	IEnumerator spawnCandyBad ()
	{
		// Each loop runs twice, a good candy then a bad one a second apart, so four of each spawn
		// in all, with an extra 2 s gap between the loops.
		for (int i = 1; i < 3; i++) {
			yield return new WaitForSeconds (1f);
			yield return SyncWithGamePause();
			spawnCandyWithType (GameConfig.kCandyTypePoint1);
			yield return new WaitForSeconds (1f);
			yield return SyncWithGamePause();
			spawnCandyWithType (GameConfig.kCandyTypeBad1);
		}

		yield return new WaitForSeconds(2f);

		for (int i = 1; i < 3; i++) {
			yield return new WaitForSeconds (1f);
			yield return SyncWithGamePause();
			spawnCandyWithType (GameConfig.kCandyTypePoint1);
			yield return new WaitForSeconds (1f);
			yield return SyncWithGamePause();
			spawnCandyWithType (GameConfig.kCandyTypeBad1);
		}
		currentState++;
		checkState();
	}

	void OnRestartGame()
	{
		// Unpauses, restores the time scale and stops all spawning before restarting from state 0.
		mIsGamePaused = false;

		Time.timeScale = 1;
		StopAllCoroutines();
		currentState = 0;
		checkState();
		speedCandyMove = 1f;
	}

	private Coroutine SyncWithGamePause()
	{
		return StartCoroutine(CreatePauseRoutine());
	}

	/// <summary>
	/// Finishes as soon as mIsGamePaused is false; otherwise it rechecks the flag at each fixed
	/// update.
	/// </summary>
	private IEnumerator CreatePauseRoutine()
	{
		while(mIsGamePaused) yield return new WaitForFixedUpdate();
	}
}
