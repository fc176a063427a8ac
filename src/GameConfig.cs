/*
 * Holds the game's fixed numbers and strings as compile-time constants on a plain class that is
 * never instantiated. These cover candy type ids, reference screen and candy sizes, pickup ids,
 * coin and score values, combo multipliers, stage ids, default spawn chances, mission ids and the
 * string keys for stored progress. Other code refers to them as GameConfig members, and
 * GameDataModel turns the candy type ids into strings to read upgrade data. Because ids are
 * compared by value, changing a number changes which data or type it matches.
 */
using UnityEngine;

public class GameConfig {

	/// <summary>
	/// The numeric values do not follow the names. kCandyTypePoint5 is 9 and kCandyTypeJelly1 is
	/// 11, so code must use the constants rather than guess a value from a name.
	/// </summary>
	public const int kCandyTypePoint1 = 1;
	public const int kCandyTypePoint2 = 2;
	public const int kCandyTypePoint5 = 9;
	public const int kCandyTypeJelly1 = 11;
	public const int kCandyTypeBad1 = 4;
	public const int kCandyTypeBad2 = 10;
	public const int kCandyTypeLife1 = 5;
	public const int kCandyTypeRedPower = 6;
	public const int kCandyTypeBluePower = 7;
	public const int kCandyTypePurplePower = 8;

	/// <summary>
	/// Candy size is given in the same units as the 1024x768 reference screen.
	/// </summary>
	public const float candySize_W = 25.0f;
	public const float candySize_H = 25.0f;
	public const float screen_H = 768.0f;
	public const float screen_W = 1024.0f;
	
	public const float minX = 250.0f ;
	public const float maxX = 500.0f ;
	public const float minY = 320.0f ;
	public const float maxY = 400.0f ;
	
	/// <summary>
	/// These ids start at 101, so they never collide with candy type ids 1 to 11.
	/// </summary>
	public const int doubleMeal = 101;
	public const int tripleMeal = 102;
	public const int superMeal = 103;
	public const int increaseTime2 = 104;
	public const int increaseTime3 = 105;
	public const int decreaseTime2 = 106;
	public const int decreaseTime5 = 107;
	public const int smallCoin = 108;
	public const int bigCoin = 109;

	/// <summary>
	/// A small coin adds 1 coin and a big coin adds 5.
	/// </summary>
	public const int coinForSmallCoin = 1;
	public const int coinForBigCoin = 5;


	/// <summary>
	/// String keys for stored progress; a changed string no longer matches values saved under the
	/// old one.
	/// </summary>
	public const string starForStage = "starForStage" ;
	public const string coinForAllGame = "coin";
	public const string scoreForStage = "scoreForStage" ;
	public const string scoreForFaceBook = "scoreForFacebook" ;
	public const string scoreForEnless = "scoreForEnless" ;
	public const string levelEXP = "level";
	public const string totalEXP = "totalEXP" ;

	
	/// <summary>
	/// Score per candy differs from the type id; the Point5 candy has id 9 but scores 5.
	/// </summary>
	public const int scoreForPoint1 = 1;
	public const int scoreForPoint2 = 2;
	public const int scoreForPoint5 = 5;
	public const int scoreForJelly = 1;

	/// <summary>
	/// From 3 combos up, the multiplier rises by 20 per step, 20, 40, ... 120 at 8. The 15-combo
	/// value of 260 continues that step, since 120 + 7 × 20 = 260.
	/// </summary>
	public const int multiplier2Combo = 6;
	public const int multiplier3Combo = 20;
	public const int multiplier4Combo = 40;
	public const int multiplier5Combo = 60;
	public const int multiplier6Combo = 80;
	public const int multiplier7Combo = 100;
	public const int multiplier8Combo = 120;
	public const int multiplier15combo = 260;
	
	public const int stoneType1 = 1;
	public const int stoneType2 = 2;
	public const int stoneType3 = 3;
	
	
	/// <summary>
	/// Stage ids run from 1 to 7, the same range GameDataModel loads as stages "1" to "7".
	/// </summary>
	public const int kStageDay = 1;
	public const int kStageNight= 2;
	public const int kStageBeach= 3;
	public const int kStageDesert = 4;	
	public const int kStageCountry= 5;
	public const int kStageCity= 6;
	public const int kStageSpace = 7;
	
	public const float badCandies_default = 20.0f;

	/// <summary>
	/// Chances are floats. Several are 100.0, while the life and power group defaults are 4.0.
	/// </summary>
	public const float bad1_default_chance = 100.0f;
	public const float bad2_default_chance = 40.0f;
	public const float life1_default_chance = 100.0f;
	
	public const float jelly1_default_chance = 20.0f;
	
	public const float point1_default_chance = 100.0f;
	public const float point2_default_chance = 30.0f;
	public const float point5_default_chance = 30.0f;
	
	public const float bluePower_default_chance = 30.0f;
	public const float purplePower_default_chance = 30.0f;
	public const float redPower_default_chance = 30.0f;

	public const float lifeCandies_default_chance = 4.0f;
	public const float pointCandies_default_chance = 100.0f;
	public const float powerCandies_default_chance = 4.0f;
	
	/// <summary>
	/// Mission ids run consecutively from 0 to 17, eighteen in all, so adding one means taking the
	/// next free number.
	/// </summary>
	public const int CANDY_MISSION = 0;
	public const int POWER_CANDY_MISSION = 1;
	public const int CANDY_MISS_MISSION = 2;
	public const int COMBOS_MISSION = 3;
	public const int DOUBLE_MEAL_MISSION = 4;
	public const int TRIPLE_MEAL_MISSION = 5;
	public const int SUPPER_MEAL_MISSON = 6;
	public const int SCORE_MISSION = 7;
	public const int COIN_MISSION = 8;
	public const int GAME_MISSION = 9;
	public const int PIRANHA_MISSION = 10;
	public const int SPIDER_MISSION = 11;
	public const int ROCK_MISSION = 12;
	public const int LADDY_MISSION = 13;
	public const int OUT_TOUGUE_MISSON = 14;
	public const int HEART_MISSON = 15;
	public const int MINUTES_MISSION = 16;
	public const int RUN_MISSION = 17;
	
	/// <summary>
	/// These keys contain spaces and must be matched character for character wherever they are read
	/// or written.
	/// </summary>
	public const string PRF_CANDY_EATEN = "prf candy";
	public const string PRF_CANDY_BAD = "prf candy bad";
	public const string PRF_CANDY_POWER = "prf candy power";
	public const string PRF_TOTAL_SCORE = "prf total score";
	public const string PRF_COMBOS = "prf combos";
	public const string PRF_TRIPLE_MEAL = "prf triple";
	public const string PRF_SUPPER_MEAL = "prf supper";
	public const string PRF_DOUBLE_MEAL = "prf double";
	public const string PRF_COIN = "prf coin";
	public const string PRF_GAME = "prf game";
	public const string PRF_PIRANHA = "prf piranha";
	public const string PRF_SPIDER = "prf spider";
	public const string PRF_ROCK = "prf rock";
	public const string PRF_LADDY = "prf lady";
	public const string PRF_OUT_TOUGUE = "prf out tongue";
	public const string PRF_HEART =  "prf heart";
	public const string PRF_SECONDS = "prf seconds";
	public const string PRF_RUN = "prf run";
	public const string BEGIN_GAME = "begin game";
	
}
