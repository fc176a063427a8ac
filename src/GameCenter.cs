/*
 * Gathers the achievement and leaderboard identifiers along with two static commit methods. These
 * take an identifier and, for leaderboards, a value. Every constant's string equals its own field
 * name, so the names in code and the strings passed at run time match exactly. The class also
 * holds four static integers. Because all members are static, callers use them through the type
 * without needing a GameCenter instance in the scene.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour {

    #region Gocnstants
    // achievement
        
// Are We in the Amazon?	achievement_are_we_in_amazon
public const string achievement_are_we_in_amazon = "achievement_are_we_in_amazon"  ; 

// love them lady beetles	achievement_love_them_lady_beetles
public const string achievement_love_them_lady_beetles = "achievement_love_them_lady_beetles"  ; 

// Webbed Tongue	achievement_webbed_tongue
public const string achievement_webbed_tongue = "achievement_webbed_tongue"  ; 

// Rocky head	achievement_rocky_head
public const string achievement_rocky_head = "achievement_rocky_head"  ; 
 
    //leaderboard
//High Scores	leaderboard_tournament_high_scores
public const string leaderboard_tournament_high_scores = "leaderboard_tournament_high_scores"  ; 

// Highest Tournament Level Reached	leaderboard_tournament_highest_tournament_level
public const string leaderboard_tournament_highest_tournament_level = "leaderboard_tournament_highest_tournament_level"  ; 

// Most Candies Eaten	leaderboard_tournament_candies_eaten
public const string leaderboard_tournament_candies_eaten = "leaderboard_tournament_candies_eaten"  ; 

// Biggest Combos	leaderboard_tournament_best_combos
public const string leaderboard_tournament_best_combos = "leaderboard_tournament_best_combos"  ; 

// HighScore	leaderboard_time_attack_stage_1_high_scores
public const string leaderboard_time_attack_stage_1_high_scores = "leaderboard_time_attack_stage_1_high_scores"  ; 

// HighScore	leaderboard_time_attack_stage_2_high_scores
public const string leaderboard_time_attack_stage_2_high_scores = "leaderboard_time_attack_stage_2_high_scores"  ; 

// HighScore	leaderboard_time_attack_stage_3_high_scores
public const string leaderboard_time_attack_stage_3_high_scores = "leaderboard_time_attack_stage_3_high_scores"  ; 

// HighScore	leaderboard_time_attack_stage_4_high_scores
public const string leaderboard_time_attack_stage_4_high_scores = "leaderboard_time_attack_stage_4_high_scores"  ; 

// HighScore	leaderboard_time_attack_stage_5_high_scores
public const string leaderboard_time_attack_stage_5_high_scores = "leaderboard_time_attack_stage_5_high_scores"  ; 

// HighScore	leaderboard_time_attack_stage_6_high_scores
public const string leaderboard_time_attack_stage_6_high_scores = "leaderboard_time_attack_stage_6_high_scores"  ; 

// HighScore	leaderboard_time_attack_stage_7_high_scores
public const string leaderboard_time_attack_stage_7_high_scores = "leaderboard_time_attack_stage_7_high_scores"; 

#endregion

    /// <summary>
    /// The static counters are shared by all code for the app's lifetime and are not saved with the
    /// scene, so they start at zero on each launch.
    /// </summary>
    public static int bit_piranha;
	
	public static int laydy_beter;
	
	public static int webbed_tongue;
	public static int rocky_head;
	
	/// <summary>
	/// Takes the identifier as a plain string, so a typo compiles; passing one of the constants
	/// above keeps the names consistent.
	/// </summary>
	public static void commitToGamecenterAchievements(string pName)
	{
	}
	
	/// <summary>
	/// The value is a string, so callers must convert numeric scores or levels before committing
	/// them.
	/// </summary>
	public static void commitToGamecenterLeadboard(string pName, string pValue)
	{
	}
}
