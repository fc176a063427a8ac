/*
 * Serializable mission settings: a minimum level per mission name, and per-event amounts, each
 * paired with a random field. A MissionConfig asset holds reward infos and two sets of these
 * amounts.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MinimumCharacterLevel
{
	public string missionName;
	public int minimumLevel;
}

[System.Serializable]
public class MissionAmountForOnePoint
{
	public int candies;
	public int candiesRandom;
	public int powerCandies;
	public int powerCandiesRandom;
	public int combos;
	public int combosRandom;
	public int mealDouble;
	public int mealDoubleRandom;
	public int mealTriple;
	/// <summary>
	/// mealTripleRandom and mealSuperRandom are float, while every other field here is int.
	/// </summary>
	public float mealTripleRandom;
	public int mealSuper;
	public float mealSuperRandom;
	public int scores;
	public int scoresRandom;
	public int coins;
	public int coinsRandom;
	public int obstaclePiranhas;
	public int obstaclePiranhasRandom;
	public int obstacleSpiders;
	public int obstacleSpidersRandom;
	public int obstacleRocks;
	public int obstacleRocksRandom;
	public int obstacleLadybugs;
	public int obstacleLadybugsRandom;
	public int tongueFires;
	public int tongueFiresRandom;
	public int secondsPlayed;
	public int secondsPlayedRandom;
	public int runDistance;
	public int runDistanceRandom;
}

public class MissionConfig : ScriptableObject
{
	public List<RewardsInfo> RewardInfos;
	/// <summary>
	/// Two separate sets: one for game start and one for mission start.
	/// </summary>
	public MissionAmountForOnePoint GameStartMissionAmount;
	public MissionAmountForOnePoint MissionStartMissionAmount;
}
