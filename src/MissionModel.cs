/*
 * Builds one mission: a verb and task taken by type index from parallel tables, a target amount,
 * the count left and random coin and xp rewards. The no-argument constructor rolls a fresh
 * mission, the two-argument one restores type and remaining count but rerolls amount and rewards,
 * and the five-argument one restores every value and builds text showing the remaining count.
 */
using UnityEngine;
using System;

/// <summary>
/// Mission model.
/// </summary>
public class MissionModel {
	
	private const int COIN = 200;
	private const int COIN_RANDOM = 100;
	private const int XP = 200;
	private const int XP_RANDOM = 100;
	
	/// <summary>
	/// PERFORM, TASK, AMOUNT and AMOUNT_RANDOM each have 18 entries, indexed by mType 0 to 17.
	/// </summary>
	private string[] PERFORM = {
		"Eat", "Eat", "Miss", 
		"Perform", "Perform", "Perform", "Perform",
		"Score", "Earn", "Play", "Dod", "Avoid", "Dod",
		"Chew", "Out", "Loss", " Play", "Run"};
	
	private string[] TASK = {
		"Candies", "Power up candies", "Candies", "Combos", 
		"Double meals", "Triple meals", "Super meals", "Total", 
		"Coins", "Games", "Piranhas", "Spiders", 
		"Rocks", "Ladybugs", "Tongue", "Hearts", 
		"Minutes", "Meters"};
	
	private int[] AMOUNT = {
		500, 14, 500, 60, 
		20, 15, 7, 1250, 
		700, 4, 80, 35, 
		25, 60, 325, 3, 
		800, 250};
	
	private int[] AMOUNT_RANDOM = {
		100, 4, 100, 10, 
		5, 4, 2, 250, 
		100, 1, 10, 10, 
		5, 15, 50, 0, 
		200, 50};
	
	public int mAmount;
	public int mType;
	public bool isComplete;
	public int left;
	public string mName;
	public int mCoin;
	public int mXp;
	public int index;
	public string line1 = string.Empty;
	public string line2 = string.Empty;

	public MissionModel () {
		getGift();
		// Integer Random.Range excludes the upper bound, so types run 0 to 17.
		mType = UnityEngine.Random.Range(0, 18);
		isComplete = false;
		genMissionNameByType (mType);
		left = mAmount;
	}

	public MissionModel (int pType, int pLeft) {
		getGift();
		mType = pType;
		left = pLeft;
		// isComplete is true only when nothing is left.
		if(left == 0){
			isComplete = true;
		}else{
			isComplete = false;
		}
		genMissionNameByType (mType);
	}

	public MissionModel (int pType, int pLeft, int pAmount, int pCoin, int pXp) {
		mCoin = pCoin;
		mXp = pXp;
		mType = pType;
		left = pLeft;
		mAmount = pAmount;
		if (left == 0) {
			isComplete = true;
		} else {
			isComplete = false;
		}
		genMissionNameByTypeDefault();
	}

	public void genMissionNameByTypeDefault () {
		// For the combo types named in GameConfig, the amount goes on line2 as "N times", plus "(L
		// left)" once progress starts; other types carry it in line1, e.g. type 0 with amount 500
		// and 120 left gives "Eat 500 Candies (120 left)".
		if(mType == GameConfig.COMBOS_MISSION || mType == GameConfig.DOUBLE_MEAL_MISSION || mType == GameConfig.TRIPLE_MEAL_MISSION || mType == GameConfig.SUPPER_MEAL_MISSON){
			line1 = PERFORM[mType] + " " + TASK[mType] + " combo";
			mName = line1;
			if(left == mAmount){
				line2 = mAmount.ToString() + " times";
			}else{
				line2 = mAmount.ToString() + " times (" + left.ToString() + " left)";
			}
		}else{
			mName = PERFORM[mType] + " " + mAmount.ToString () + " " + TASK[mType];
			if (left == mAmount) {
				line1 = PERFORM[mType] + " " + mAmount.ToString () + " " + TASK[mType];
			} else {
				line1 = PERFORM[mType] + " " + mAmount.ToString () + " " + TASK[mType] + " (" + left.ToString() + " left)";
			}
		}
	}

	public void genMissionNameByType (int pType) {
		mType = pType;
		// Integer Range(-1, 1) gives only -1 or 0, so the amount is the base or the base minus its
		// spread: type 0 gives 400 or 500.
		mAmount = AMOUNT [mType] + UnityEngine.Random.Range(-1, 1) * AMOUNT_RANDOM [mType];
		if(pType == GameConfig.COMBOS_MISSION || pType == GameConfig.DOUBLE_MEAL_MISSION || pType == GameConfig.TRIPLE_MEAL_MISSION || pType == GameConfig.SUPPER_MEAL_MISSON){
			line1 = PERFORM[mType] + " " + TASK[mType] + " combo";
		}else{
			line1 = PERFORM[mType] + " " + mAmount.ToString () + " " + TASK[mType];
		}
		
		mName = line1;
	}
	
	public void getGift(){
		// Integer Range(-100, 100) gives -100 to 99, so each reward lands between 100 and 299.
		mCoin = 200 + UnityEngine.Random.Range(-100, 100);
		mXp = 200 + UnityEngine.Random.Range(-100, 100);
	}
}
