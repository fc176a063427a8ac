/*
 * Reacts when a collider tagged "Candy" touches this object: it updates static counters (score,
 * combo, coins, bad-candy flags), life, mission progress and time-attack seconds, spawns coin and
 * HUD prefabs, then removes the candy after a short delay. Update runs each frame to act on state
 * raised elsewhere or by earlier triggers: isLessTime, candyPlus reaching three, and the size of
 * candyList. The static state is shared across instances and is cleared in Start and again in
 * OnRestartGame. The HUD spawners each use a per-kind flag that a delayed coroutine clears, so
 * HUDs of one kind don't stack.
 */
using UnityEngine;
using System.Collections;

public class EatCandy : MonoBehaviour {
	
	/// <summary>
	/// Seconds used both to defer candy removal and to clear the HUD-shown flags.
	/// </summary>
	private const float delayToEatCandy = 0.2f;
	public const int candyForNormalMeal = 1;
	public const int candyForDoubleMeal = 2;
	public const int candyForTripleMeal = 3;
	public const int candyForCandyPlus = 3;
	private const int candyMode = 0;
	private const int timeMode = 1;
	private const int increaseTime3 = 3;	// increase times(s)
	private const int decreaseTime2 = 2;	// decrease time for lessmode (s)
	private const int decreaseTime5 = 5;
	private const int coinMode1 = 1;
	private const int coinMode3 = 3;
	private const int coinMode5 = 5;
	
	/// <summary>
	/// This class only sets these flags to true during play; it resets them only in Start and
	/// OnRestartGame.
	/// </summary>
	public static bool beginEat = false;
	public static bool beginEatBad1 = false;
	public static bool beginEatBad2 = false;
	public static int score = 0;
	private System.Collections.ArrayList candyList = new System.Collections.ArrayList();
	/// <summary>
	/// Counts good candies eaten. The time-attack check in Update tests equality with three, so
	/// outside that mode it keeps counting past three.
	/// </summary>
	private int candyPlus = 0;
	private bool isShowCandyModeHud = false;
	private bool isShowTimeModeHud = false;
	public static bool isLessTime = false;
	public static int mCoin = 0;
	public GameObject HeroPosition;
	
	public static int comboNumber = 0;
	public static bool addCombo = false;
	private bool isDoubleMeal = false;
	private bool isTripleMeal = false;
	private bool isSuperMeal = false;
	
	void  Start ()
	{
		EatCandy.isLessTime = false;
		EatCandy.beginEat = false;
		EatCandy.beginEatBad1 = false;
		EatCandy.beginEatBad2 = false;
		EatCandy.score = 0;
		EatCandy.mCoin = 0;
		this.candyPlus = 0;
		this.isShowCandyModeHud = false;
		this.isShowTimeModeHud = false;
		EatCandy.comboNumber = 0;
	}
	
	/// <summary>
	/// Resets the same state as Start, so new state added to one must also be added to the other.
	/// </summary>
	private void OnRestartGame() {
		EatCandy.isLessTime = false;
		EatCandy.beginEat = false;
		EatCandy.beginEatBad1 = false;
		EatCandy.beginEatBad2 = false;
		EatCandy.score = 0;
		EatCandy.mCoin = 0;
		this.candyPlus = 0;
		this.isShowCandyModeHud = false;
		this.isShowTimeModeHud = false;
		EatCandy.comboNumber = 0;
	}
	
	void Update ()
	{
		if (Tongue.tongueSize <= 0) {
			this.candyList.Clear();
		}
		
		// The flag is consumed once: the HUD is spawned before isShowTimeModeHud is set, because
		// genTimeMode skips spawning when that flag is already true.
		if (isLessTime && GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
			this.genTimeMode(BonusTime.TRAP_ATTACK);
			this.decreaseTime(decreaseTime2);
			isLessTime = false;
			this.isShowTimeModeHud = true;
		}

		// Example: three good candies in time attack give candyPlus 3, which resets the counter
		// and adds 3 seconds if time remains.
		if (this.candyPlus == candyForCandyPlus && GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
			this.candyPlus = 0;
			
			this.increaseTime(increaseTime3);
			this.genTimeMode(BonusTime.HAPPY_HOUR);
			this.isShowTimeModeHud = true;
		}
		
		// These checks run every frame while the count holds, so a big coin spawns on each such
		// frame.
		if (this.candyList.Count == candyForDoubleMeal) {
			this.candyPlus = 0;

			this.genCoin(GameConfig.bigCoin, coinMode1);
		}
		else if (this.candyList.Count == candyForTripleMeal) {
			this.candyPlus = 0;
			
			this.genCoin(GameConfig.bigCoin, coinMode1);
		}
		else if (this.candyList.Count > candyForTripleMeal) {
			this.genCoin(GameConfig.bigCoin, coinMode1);
		}
		
	}
	
	void OnTriggerEnter ( Collider obj  )
	{
		if(obj.tag == "Candy")
		{
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.chewAudio_chew_1);
			
			GameManager.candyEatenPrf++;
			
			DataBase.Instance.missionValue.HundredCandys++;
			print (DataBase.Instance.missionValue.HundredCandys);
			
			Candy candy = (Candy)obj.gameObject.GetComponent("Candy");
			// Life candies also take the good-candy path below. Life rises by one only while below
			// LIFE_MAX.
			if (candy.getCandyType() == GameConfig.kCandyTypeLife1 && LifeManager.life < LifeManager.LIFE_MAX) {
				LifeManager.life++;
				LifeManager.isDecreaseHeart = true;
			}
			
			// Every non-bad candy, including life and power candies, sets beginEat and advances
			// candyPlus.
			if (candy.getCandyType() != GameConfig.kCandyTypeBad1 && candy.getCandyType() != GameConfig.kCandyTypeBad2) {
				
				StatisticModel.INSTANCE.AddAmount(1.0f, STCountType.COUNT_CANDIES);
				
				beginEat = true;
				candyPlus++;
				// Power candies don't extend the combo. The combo is incremented before
				// getMultiplier reads it, so each candy counts toward its own multiplier.
				if (candy.getCandyType() != GameConfig.kCandyTypeRedPower && candy.getCandyType() != GameConfig.kCandyTypePurplePower && candy.getCandyType() != GameConfig.kCandyTypeBluePower) {
					comboNumber++;
					// The mission flag makes the 5-point reward and the save happen once, even as
					// the combo keeps growing past 15.
					if (comboNumber >= 15 && !DataBase.Instance.missionValue.FifteenCombo) {
						DataBase.Instance.missionValue.FifteenCombo = true;
						DataBase.Instance.missionValue.activePoint += 5;
						
						DataBase.Instance.SaveMissionValues();
					}
					if (GameManager.modeGame == 1) {
						GameManager.currentExperience++;
					}
					if (comboNumber > 5) {
						addCombo = true;
					}
				}
				
				// Score is the base value times the combo multiplier, added only when the tongue
				// didn't eat the candy. Example: a Point2 candy at a combo that meets
				// multiplier3Combo but not multiplier4Combo adds scoreForPoint2 × 3. Coins spawn
				// either way.
				if (candy.getCandyType() == GameConfig.kCandyTypePoint1) {
					if (!Tongue.eatByTongue) {
						this.getScore(candyForNormalMeal * getMultiplier(comboNumber));
					}
					this.genCoin(GameConfig.smallCoin, coinMode1);
				}
				else if (candy.getCandyType() == GameConfig.kCandyTypePoint2) {
					if (!Tongue.eatByTongue) {
						this.getScore(GameConfig.scoreForPoint2 * getMultiplier(comboNumber));
					}
					this.genCoin(GameConfig.smallCoin, coinMode3);
				}
				else if (candy.getCandyType() == GameConfig.kCandyTypePoint5) {
					if (!Tongue.eatByTongue) {
						this.getScore(GameConfig.scoreForPoint5 * getMultiplier(comboNumber));
					}
					this.genCoin(GameConfig.smallCoin, coinMode5);
				}
				else if (candy.getCandyType() == GameConfig.kCandyTypeJelly1) {
					if (!Tongue.eatByTongue) {
						this.getScore(candyForNormalMeal * getMultiplier(comboNumber));
					}
					this.genCoin(GameConfig.smallCoin, coinMode1);
				}
				else if (candy.getCandyType() == GameConfig.kCandyTypeRedPower && Hero.typeAnimation != "red" && Hero.typeAnimation != "blue" && Hero.typeAnimation != "purple") {
					StatisticModel.INSTANCE.AddAmount(1.0f, STCountType.COUNT_POWER_CANDIES);
					GameManager.powerCandyPrf++;
					
					GameManager.enterRedCandy = true;
				}
				else if (candy.getCandyType() == GameConfig.kCandyTypeBluePower && Hero.typeAnimation != "red" && Hero.typeAnimation != "blue" && Hero.typeAnimation != "purple") {
					StatisticModel.INSTANCE.AddAmount(1.0f, STCountType.COUNT_POWER_CANDIES);
					GameManager.powerCandyPrf++;
					
					GameManager.enterBlueCandy = true;
				}
				else if (candy.getCandyType() == GameConfig.kCandyTypePurplePower && Hero.typeAnimation != "red" && Hero.typeAnimation != "blue" && Hero.typeAnimation != "purple") {
					StatisticModel.INSTANCE.AddAmount(1.0f, STCountType.COUNT_POWER_CANDIES);
					GameManager.powerCandyPrf++;
					
					GameManager.enterPurpleCandy = true;
				}
			}
			else if (candy.getCandyType() == GameConfig.kCandyTypeBad1) {
				GameManager.candyBadPrf++;
				
				beginEatBad1 = true;
				comboNumber = 0;
				
				if (GameManager.timeAttack > decreaseTime5 && GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
					this.decreaseTime(4);
					this.genTimeMode(BonusTime.TRAP_HOUR);
					this.isShowTimeModeHud = true;
				}
			}
			else if (candy.getCandyType() == GameConfig.kCandyTypeBad2) {
				GameManager.candyBadPrf++;
				
				beginEatBad2 = true;
				comboNumber = 0;
				
				if (GameManager.timeAttack > decreaseTime5 && GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
					this.decreaseTime(4);
					this.genTimeMode(BonusTime.TRAP_HOUR);
					this.isShowTimeModeHud = true;
				}
			}
			// Removal is deferred. Unity's null check on a destroyed object lets the coroutine
			// skip a candy that was already removed.
			StartCoroutine(destroyCandy(candy));
		}
	}
	
	IEnumerator  destroyCandy ( Candy candyScript  )
	{
 		yield return new WaitForSeconds(delayToEatCandy);
		if (candyScript != null) {
			candyScript.DestroyOrPutOnPool();
		}
	}
	
	void genMealMode ( int mode  )
	{
		// Spawns the candy-mode HUD at a fixed position unless one is already showing.
		if (!this.isShowCandyModeHud) {
			Vector3 posCandyMode = new Vector3(526.7986f, 429.0266f, -0.1f);                                                          
			GameObject candyModeObj = (GameObject)Instantiate(GameObjectPool.INSTANCE.CandyMode, posCandyMode, Quaternion.identity);   

			CandyMode candyMode = (CandyMode)candyModeObj.GetComponent("CandyMode");
			candyMode.loadMode(mode);
			
			StartCoroutine(resetStateHud(EatCandy.candyMode));
		}
	}
	
	void genTimeMode ( int mode  )
	{
		if (!this.isShowTimeModeHud) {
			Vector3 posTimeMode = new Vector3(515.7427f, 537.2816f, -0.1f);                                                          
			GameObject timeModeObj = (GameObject)Instantiate(GameObjectPool.INSTANCE.TimeMode, posTimeMode, Quaternion.identity);   
			
			TimeMode timeMode = (TimeMode)timeModeObj.GetComponent("TimeMode");
			timeMode.loadMode(mode);
			
			StartCoroutine(resetStateHud(EatCandy.timeMode));
		}
	}
	
	/// <summary>
	/// Clears the matching flag after the delay, which allows at most one HUD of each kind per
	/// delay window.
	/// </summary>
	IEnumerator  resetStateHud ( int mode  )
	{
		yield return new WaitForSeconds(delayToEatCandy);
		if (mode == candyMode) {
			this.isShowCandyModeHud = false;
		}
		else if (mode == timeMode) {
			this.isShowTimeModeHud = false;
		}
	}
	
	/// <summary>
	/// mode is the coin kind passed to Coin.loadMode and total is the coin count; dividing by
	/// coinMode1 (1) leaves total unchanged. In game mode 2, coins spawn only once the tutorial
	/// state passes 5. Each coin appears 170 units above the hero's local position.
	/// </summary>
	void genCoin ( int mode, int total  )
	{
		if (GameManager.modeGame != 2 || 
				(GameManager.modeGame == 2 && TutorialManager.currentState > 5)) {
				
			for (int i = 0; i < total / coinMode1; i++) {
				AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.coin_blast_1);
				
				Vector3 coinPosition = new Vector3(HeroPosition.transform.localPosition.x, HeroPosition.transform.localPosition.y+170, -97.1f);  
				GameObject coinObj = (GameObject)Instantiate(GameObjectPool.INSTANCE.CoinPrefab, coinPosition, Quaternion.identity);  
				
				Coin coinScript = (Coin)coinObj.GetComponent("Coin");    
				coinScript.loadMode(mode);
			}
		}
	}
	
	/// <summary>
	/// Thresholds are tested from highest to lowest, so the first one met wins. A combo below
	/// multiplier2Combo gives 1.
	/// </summary>
	int getMultiplier ( int pCombo  )
	{
		int multiplier = 0;

		if (pCombo >= GameConfig.multiplier8Combo) {
			multiplier = 8;
		}
		else if (pCombo >= GameConfig.multiplier7Combo) {
			multiplier = 7;
		}
		else if (pCombo >= GameConfig.multiplier6Combo) {
			multiplier = 6;
		}
		else if (pCombo >= GameConfig.multiplier5Combo) {
			multiplier = 5;
		}
		else if (pCombo >= GameConfig.multiplier4Combo) {
			multiplier = 4;
		}
		else if (pCombo >= GameConfig.multiplier3Combo) {
			multiplier = 3;
		}
		else if (pCombo >= GameConfig.multiplier2Combo) {
			multiplier = 2;
		}
		else {
			multiplier = 1;
		}
		
		return multiplier;
	}
	
	/// <summary>
	/// Clamps at zero: with 3 seconds left and pTime 4, timeAttack becomes 0 instead of -1.
	/// </summary>
	void decreaseTime ( int pTime  )
	{
		if (GameManager.timeAttack <= pTime) {
			GameManager.timeAttack = 0;
		}
		else {
			GameManager.timeAttack -= pTime;
		}
	}
	
	/// <summary>
	/// Adds time only while some remains, so a timer that has reached zero is not revived.
	/// </summary>
	void increaseTime ( int pTime  )
	{
		if (GameManager.timeAttack > 0) {
			GameManager.timeAttack += pTime;
		}
	}
	
	/// <summary>
	/// Accumulates into the static score that Start and OnRestartGame reset.
	/// </summary>
	void getScore ( int pScore  )
	{
		EatCandy.score += pScore;
	}
}
