/*
 * Generates, stores and reports the player's three active missions. A new mission gets a random
 * eligible name and a range, which is mission start, or game start about 20% of the time. Its
 * target amount is scaled by difficulty points derived from how many missions the player has
 * finished, and its rewards come from the matching reward tier, all using tables from
 * MissionDataV2. Missions persist in PlayerPrefs as comma-separated strings under mission1 to
 * mission3, and per-name completion counts are stored under amountCompleted-missionName- keys.
 * ActiveMissions and ActiveMissionNamesAndStatus cache their lists and rebuild when a flag is set
 * or the list is empty, while progress is read from StatisticModel counters that are cleared when
 * a mission of that type is created or inserted.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// One mission. The first seven fields are what UpdateActiveMissionsToDisk stores. firstLine and
/// secondLine are filled only in the display copies built by
/// FindOrUpdateActiveMissionNamesAndStatus.
/// </summary>
[Serializable]
public class MissionInfo
{
	public STRangeType rangeType;
	public STCountType countType;
	public bool status;
	public float amount;
	public int coins;
	public int xp;
	public int diamonds;
	public string firstLine;
	public string secondLine;
}

public class MissionModelCal
{
	/// <summary>
	/// In-memory active missions, normally three, whose index order matches the mission1 to
	/// mission3 storage slots.
	/// </summary>
	private List<MissionInfo> activeMissions = new List<MissionInfo> ();
	/// <summary>
	/// Both flags start true, so the first call to each cached getter loads its list instead of
	/// returning the empty one.
	/// </summary>
	private bool updateMissionNamesAndStatus = true;
	private bool updateActiveMissions = true;
	private List<MissionInfo> activeMissionNamesAndStatus = new List<MissionInfo> ();

	#region Singleton
	private static MissionModelCal mInstance = null;

	/// <summary>
	/// Created lazily on first access, without locking.
	/// </summary>
	public static MissionModelCal INSTANCE{
		get {
			if(mInstance == null)
			{
				mInstance = new MissionModelCal();
			}
			return mInstance;
		}
	}
	#endregion

	#region Mission Names
	/// <summary>
	/// Sixteen mission names. These strings are both the suffixes of the completion-count keys and
	/// the input MissionDataV2 turns into count types, and AverageMissionsCompleted divides by this
	/// array's length.
	/// </summary>
	public static string[] allMissionNames = new string[]{"candies",
        "powerCandies",
        "combos",
        "mealDouble",
        "mealTriple",
        "mealSuper",
        "scores",
        "coins",
        "games",
        "obstaclePiranhas",
        "obstacleSpiders",
        "obstacleRocks",
        "obstacleLadybugs",
        "tongueFires",
        "secondsPlayed",
        "runDistance"};
	#endregion

	/// <summary>
	/// Zeroes every completion counter and rolls a new set of three missions, overwriting any
	/// stored ones.
	/// </summary>
	public void SetFirstTimeOnlyDefaultValues ()
	{
		foreach (string missionName in allMissionNames) {
			SetAmountCompleted (0, missionName);
		}
		SetFirstThreeMissions ();
	}

	private void SetAmountCompleted (int amountCompleted, string missionName)
	{
		string key = "amountCompleted-missionName-" + missionName;
		PlayerPrefs.SetInt (key, amountCompleted);
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key that was never set, so a name not yet seen counts as
	/// zero completions.
	/// </summary>
	private int AmountCompletedFromMissionName (string missionName)
	{
		string key = "amountCompleted-missionName-" + missionName;
		return PlayerPrefs.GetInt (key);
	}

	public void IncreaseAmountCompletedForMissionName (string missionName)
	{
		SetAmountCompleted (AmountCompletedFromMissionName (missionName) + 1, missionName);
	}

	/// <summary>
	/// Sums all the counters as a float so that the average keeps its fraction.
	/// </summary>
	private float TotalMissionsCompleted ()
	{
		float total = 0f;
		foreach (string missionName in allMissionNames) {
			total += AmountCompletedFromMissionName (missionName);	
		}
		return total;
	}

	/// <summary>
	/// Counts the names whose minimum character level from MissionDataV2 is at or below the
	/// player's LEVEL.
	/// </summary>
	private int AvailableMissionsCountWithinCharacterLevel ()
	{
		int total = 0;
		foreach (string missionName in allMissionNames) {
			int minimumCharacterLevel = MissionDataV2.INSTANCE.GetMinimumCharacterLevelByMissionName (missionName);
			if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.LEVEL) >= minimumCharacterLevel) {
				total++;
			}
		}
		return total;
	}

	/// <summary>
	/// Example: 32 total completions over sixteen names gives 2.0.
	/// </summary>
	private float AverageMissionsCompleted ()
	{
		return TotalMissionsCompleted () / allMissionNames.Length;
	}

	/// <summary>
	/// Builds the pool that RandomizeNewMissionName draws from. It holds names the player's level
	/// allows that no entry in activeMissions already uses. It reads the field directly rather than
	/// ActiveMissions(), so the check runs against whatever is in memory.
	/// </summary>
	private List<string> EligibleMissionNames ()
	{
		var eligibleMissionNames = new List<string> ();

		//off limit mission names
		foreach (string missionName in allMissionNames) {
            int minimumCharacterLevel = MissionDataV2.INSTANCE.GetMinimumCharacterLevelByMissionName(missionName);
            if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL) < minimumCharacterLevel)
            {
                continue;
            }

			//avoid duplicate mission
			bool shouldSkip = false;
			// A name counts as taken when an active entry's count type converts back to the same
			// string.
			foreach (MissionInfo info in activeMissions) {
				if (missionName.Equals (MissionDataV2.INSTANCE.CountTypeStringFromCountType (info.countType))) {
					Debug.Log ("Skipping: duplicate missions");
					shouldSkip = true;
					break;
				}
			}
			if (shouldSkip) {
				continue;
			}
			eligibleMissionNames.Add (missionName);
		}

		return eligibleMissionNames;
	}

	/// <summary>
	/// Builds a mission that is not yet saved; the caller decides where it goes and whether it is
	/// persisted.
	/// </summary>
	public MissionInfo CreateNewMissionInfo ()
	{
		STRangeType rangeType = STRangeType.RANGE_MISSION_START;

		float randomValue = UnityEngine.Random.Range (0f, 1f);
		// The float overload of Random.Range can return either end, so any value from 0.8 to 1
		// inclusive picks the game-start range.
		if (randomValue >= 0.8f) {
            //20% rate
            rangeType = STRangeType.RANGE_GAME_START;
		}
		string missionName = RandomizeNewMissionName();
        //bad mission: clear it first
        STCountType tmpCountType = MissionDataV2.INSTANCE.CountTypeFromString(missionName);
        // The counter is cleared for the range drawn above. The games override that follows
        // changes rangeType only afterwards, so for games the counter cleared is the one for the
        // range drawn.
        StatisticModel.INSTANCE.ClearCountType(tmpCountType, rangeType);
        if (tmpCountType == STCountType.COUNT_GAMES)
        {
            rangeType = STRangeType.RANGE_MISSION_START;
        }
        // The amount and the rewards use the same points value, so targets and payouts grow
        // together.
        float points = PointsForNewRandomizedMissions ();
		float amount = RandomAmountForPoints (points, rangeType, MissionDataV2.INSTANCE.CountTypeFromString (missionName));
        // Combos targets never go below 5 and every other target never below 1. This also catches
        // a zero or negative amount when the random spread outweighs the base value.
        if (tmpCountType == STCountType.COUNT_COMBOS && amount <= 5)
        {
            amount = 5;
        }
        if (amount <= 1)
        {
            amount = 1;
        }
		// The rewards use the unadjusted points, so the amount floors above do not change the
		// payout.
		RewardsInfo rewards = RandomRewardsForPoints (points);
		
		MissionInfo info = new MissionInfo ();
		info.rangeType = rangeType;
		info.countType = MissionDataV2.INSTANCE.CountTypeFromString(missionName);
		info.status = false;
		info.amount = amount;
		info.coins = rewards.coins;
		info.xp = rewards.xp;
		info.diamonds = (int)rewards.diamonds;
		
		return info;
	}

	/// <summary>
	/// Appends the mission and clears the mission-start counter for its type, but does not save.
	/// </summary>
	private void AddNewMission (MissionInfo newMissionInfo)
	{
		string countString = MissionDataV2.INSTANCE.CountTypeStringFromCountType (newMissionInfo.countType);

		ClearMissionStatsForCountType (countString);

		activeMissions.Add (newMissionInfo);
	}

	/// <summary>
	/// Removes the first entry whose count type matches missionName and returns its index, so
	/// AddNewMissionAtIndex can put the replacement in the same slot. If nothing matches,
	/// foundIndex stays 0 and the first entry is removed. An empty list makes RemoveAt throw.
	/// </summary>
	public int RemoveActiveMissionName (string missionName)
	{
		int foundIndex = 0;
		for (int i = 0; i < activeMissions.Count; i++) {
			MissionInfo info = ActiveMissions () [i];
			string name = MissionDataV2.INSTANCE.CountTypeStringFromCountType (info.countType);
			if (missionName.Equals (name)) {
				foundIndex = i;
				break;//one time replace
			}
		}
		activeMissions.RemoveAt (foundIndex);
		return foundIndex;
	}

	/// <summary>
	/// Clears the mission-start counter for the new type so its progress starts at zero, inserts
	/// the mission at index, then writes all slots to PlayerPrefs.
	/// </summary>
	public void AddNewMissionAtIndex (MissionInfo newMissionInfo, int index)
	{
		string countString = MissionDataV2.INSTANCE.CountTypeStringFromCountType (newMissionInfo.countType);

		ClearMissionStatsForCountType (countString);

		ActiveMissions ().Insert (index, newMissionInfo);

		UpdateActiveMissionsToDisk ();
	}

	/// <summary>
	/// Marks every active entry of this type complete in memory only. Call
	/// UpdateActiveMissionsToDisk afterwards to persist the change.
	/// </summary>
	public void CompleteActiveMissionName (string missionName)
	{
		for (int i = 0; i < ActiveMissions ().Count; i++) {
			MissionInfo info = activeMissions [i];
			if (missionName.Equals (MissionDataV2.INSTANCE.CountTypeStringFromCountType (info.countType))) {
				info.status = true;
			}
		}
	}

	/// <summary>
	/// Clears the list first so that each CreateNewMissionInfo call sees the missions already
	/// added. EligibleMissionNames then excludes their names, which gives three distinct types when
	/// at least three names are eligible.
	/// </summary>
	private void SetFirstThreeMissions ()
	{
		activeMissions.Clear ();
		activeMissions.Add (CreateNewMissionInfo ());
		activeMissions.Add (CreateNewMissionInfo ());
		activeMissions.Add (CreateNewMissionInfo ());
		UpdateActiveMissionsToDisk ();
	}

	/// <summary>
	/// Writes one string per slot as rangeType,countType,status,amount,coins,xp,diamonds. status is
	/// written as True or False, and entries after the third are not stored.
	/// </summary>
	public void UpdateActiveMissionsToDisk ()
	{
		for (int i = 0; i < activeMissions.Count; i++) {
			MissionInfo info = activeMissions [i];
			// amount is formatted as a float but read back with Convert.ToInt32, which accepts it
			// only while the value is whole. CreateNewMissionInfo always produces whole amounts.
			string activeMissionString = string.Format("{0},{1},{2},{3},{4},{5},{6}", 
			                                           (int)info.rangeType, 
			                                           (int)info.countType, 
			                                           info.status, 
			                                           info.amount, 
			                                           info.coins, 
			                                           info.xp, 
			                                           info.diamonds);
			if (i == 0) {
				PlayerPrefs.SetString ("mission1", activeMissionString);
			} else if (i == 1) {
				PlayerPrefs.SetString ("mission2", activeMissionString);
			} else if (i == 2) {
				PlayerPrefs.SetString ("mission3", activeMissionString);
			}
		}
	}

	/// <summary>
	/// Returns the cached list. It reloads from PlayerPrefs on the first call after the flag is
	/// set, or whenever the cache is empty. Callers get the live list, so their edits change the
	/// cache but not the saved slots.
	/// </summary>
	public List<MissionInfo> ActiveMissions ()
	{
		if (updateActiveMissions) {
			updateActiveMissions = false;
			FindOrUpdateActiveMissionsFromDisk ();
		} else {
			if(activeMissions.Count >0){
				return activeMissions;
			}
			else{
				FindOrUpdateActiveMissionsFromDisk ();
			}
		}

		return activeMissions;
	}

	/// <summary>
	/// Only raises the flag; the reload happens on the next ActiveMissions call.
	/// </summary>
	private void UpdateActiveMissionsFromDisk ()
	{
		updateActiveMissions = true;
	}

	/// <summary>
	/// Parses one saved slot. A string that does not split into exactly seven fields gives a
	/// MissionInfo with all default values; this includes the empty string PlayerPrefs.GetString
	/// returns for a missing key. Empty fields are skipped one by one, and non-numeric text makes
	/// Convert throw FormatException.
	/// </summary>
	private MissionInfo GetMissionInfoFromString (string missionString)
	{
		MissionInfo missionInfo = new MissionInfo ();
		string[] missionInfoArray = Regex.Split (missionString, ",");
		if (missionInfoArray != null && missionInfoArray.Length == 7) {
			//rangeType,countType,status,amount,coins,xp,diamonds
			if(!string.IsNullOrEmpty(missionInfoArray[0])){
				missionInfo.rangeType = (STRangeType)Convert.ToInt32(missionInfoArray[0]);
			}
			if(!string.IsNullOrEmpty(missionInfoArray[1])){
				missionInfo.countType = (STCountType)Convert.ToInt32(missionInfoArray[1]);
			}
			if(!string.IsNullOrEmpty(missionInfoArray[2])){
				missionInfo.status = Convert.ToBoolean(missionInfoArray[2]);
			}
			if(!string.IsNullOrEmpty(missionInfoArray[3])){
				missionInfo.amount = (float)Convert.ToInt32(missionInfoArray[3]);
			}
			if(!string.IsNullOrEmpty(missionInfoArray[4])){
				missionInfo.coins = Convert.ToInt32(missionInfoArray[4]);
			}
			if(!string.IsNullOrEmpty(missionInfoArray[5])){
				missionInfo.xp = Convert.ToInt32(missionInfoArray[5]);
			}
			if(!string.IsNullOrEmpty(missionInfoArray[6])){
				missionInfo.diamonds = Convert.ToInt32(missionInfoArray[6]);
			}
		}
		return missionInfo;
	}

	/// <summary>
	/// Always rebuilds exactly three entries, using default ones for missing slots, so the list is
	/// never empty after a load.
	/// </summary>
	private void FindOrUpdateActiveMissionsFromDisk ()
	{
		activeMissions.Clear ();
		MissionInfo missionInfo1 = GetMissionInfoFromString (PlayerPrefs.GetString ("mission1"));
		MissionInfo missionInfo2 = GetMissionInfoFromString (PlayerPrefs.GetString ("mission2"));
		MissionInfo missionInfo3 = GetMissionInfoFromString (PlayerPrefs.GetString ("mission3"));
		
		activeMissions.Add (missionInfo1);
		activeMissions.Add (missionInfo2);
		activeMissions.Add (missionInfo3);
	}

	private string RandomizeNewMissionName ()
	{
		List<string> missionNames = EligibleMissionNames ();
		// The integer overload excludes the upper bound, so every index drawn is valid. With an
		// empty pool, Range returns 0 and the indexing throws.
		int newMissionKey = UnityEngine.Random.Range (0, missionNames.Count);
		return missionNames [newMissionKey];
	}

	/// <summary>
	/// Difficulty curve: 3 × 1.028^avg + 0.6 × avg − 2.62. With no completions it gives 0.38, and
	/// an average of 10 gives about 3.95 + 6 − 2.62 ≈ 7.33. Both values stay below 10, the first
	/// reward-tier boundary.
	/// </summary>
	private float PointsForNewRandomizedMissions ()
	{
		float averageMissionsCompleted = AverageMissionsCompleted ();
		Debug.Log ("averageMissionsCompleted: " + averageMissionsCompleted);
		
        float pointsForNewRandomizedMissions = (float)(3 * Mathf.Pow(1.028f, averageMissionsCompleted) + averageMissionsCompleted * 0.6 - 2.62f);
        Debug.Log ("pointsForNewRandomizedMissions: " + pointsForNewRandomizedMissions);
		
		return pointsForNewRandomizedMissions;
	}

	private float RandomAmountForPoints (float points, STRangeType rangeType, STCountType countType)
	{
		MissionAmountForOnePoint missionAmount = MissionDataV2.INSTANCE.GetMissionAmountForOnePoint (rangeType);
		string countTypeString = MissionDataV2.INSTANCE.CountTypeStringFromCountType (countType);
		// Adding the Random suffix selects the spread field for the same type; for example,
		// candies pairs with candiesRandom.
		string countTypeRandomString = countTypeString + "Random";
		
		float countTypeNumber = 0;
		if (countTypeString == "candies") {
			countTypeNumber = (float)missionAmount.candies;
		} else if (countTypeString == "candiesRandom") {
			countTypeNumber = (float)missionAmount.candiesRandom;
		} else if (countTypeString == "powerCandies") {
			countTypeNumber = (float)missionAmount.powerCandies;
		} else if (countTypeString == "powerCandiesRandom") {
			countTypeNumber = (float)missionAmount.powerCandiesRandom;
		} else if (countTypeString == "combos") {
			countTypeNumber = (float)missionAmount.combos;
		} else if (countTypeString == "combosRandom") {
			countTypeNumber = (float)missionAmount.combosRandom;
		} else if (countTypeString == "mealDouble") {
			countTypeNumber = (float)missionAmount.mealDouble;
		} else if (countTypeString == "mealDoubleRandom") {
			countTypeNumber = (float)missionAmount.mealDoubleRandom;
		} else if (countTypeString == "mealTriple") {
			countTypeNumber = (float)missionAmount.mealTriple;
		} else if (countTypeString == "mealTripleRandom") {
			countTypeNumber = missionAmount.mealTripleRandom;
		} else if (countTypeString == "mealSuper") {
			countTypeNumber = (float)missionAmount.mealSuper;
		} else if (countTypeString == "mealSuperRandom") {
			countTypeNumber = missionAmount.mealSuperRandom;
		} else if (countTypeString == "scores") {
			countTypeNumber = (float)missionAmount.scores;
		} else if (countTypeString == "scoresRandom") {
			countTypeNumber = (float)missionAmount.scoresRandom;
		} else if (countTypeString == "coins") {
			countTypeNumber = (float)missionAmount.coins;
		} else if (countTypeString == "coinsRandom") {
			countTypeNumber = (float)missionAmount.coinsRandom;
		} else if (countTypeString == "obstaclePiranhas") {
			countTypeNumber = (float)missionAmount.obstaclePiranhas;
		} else if (countTypeString == "obstaclePiranhasRandom") {
			countTypeNumber = (float)missionAmount.obstaclePiranhasRandom;
		} else if (countTypeString == "obstacleSpiders") {
			countTypeNumber = (float)missionAmount.obstacleSpiders;
		} else if (countTypeString == "obstacleSpidersRandom") {
			countTypeNumber = (float)missionAmount.obstacleSpidersRandom;
		} else if (countTypeString == "obstacleRocks") {
			countTypeNumber = (float)missionAmount.obstacleRocks;
		} else if (countTypeString == "obstacleRocksRandom") {
			countTypeNumber = (float)missionAmount.obstacleRocksRandom;
		} else if (countTypeString == "obstacleLadybugs") {
			countTypeNumber = (float)missionAmount.obstacleLadybugs;
		} else if (countTypeString == "obstacleLadybugsRandom") {
			countTypeNumber = (float)missionAmount.obstacleLadybugsRandom;
		} else if (countTypeString == "tongueFires") {
			countTypeNumber = (float)missionAmount.tongueFires;
		} else if (countTypeString == "tongueFiresRandom") {
			countTypeNumber = (float)missionAmount.tongueFiresRandom;
		} else if (countTypeString == "secondsPlayed") {
			countTypeNumber = (float)missionAmount.secondsPlayed;
		} else if (countTypeString == "secondsPlayedRandom") {
			countTypeNumber = (float)missionAmount.secondsPlayedRandom;
		} else if (countTypeString == "runDistance") {
			countTypeNumber = (float)missionAmount.runDistance;
		} else if (countTypeString == "runDistanceRandom") {
			countTypeNumber = (float)missionAmount.runDistanceRandom;
		}
		
		float countTypeRandom = 0;
		if (countTypeRandomString == "candies") {
			countTypeRandom = (float)missionAmount.candies;
		} else if (countTypeRandomString == "candiesRandom") {
			countTypeRandom = (float)missionAmount.candiesRandom;
		} else if (countTypeRandomString == "powerCandies") {
			countTypeRandom = (float)missionAmount.powerCandies;
		} else if (countTypeRandomString == "powerCandiesRandom") {
			countTypeRandom = (float)missionAmount.powerCandiesRandom;
		} else if (countTypeRandomString == "combos") {
			countTypeRandom = (float)missionAmount.combos;
		} else if (countTypeRandomString == "combosRandom") {
			countTypeRandom = (float)missionAmount.combosRandom;
		} else if (countTypeRandomString == "mealDouble") {
			countTypeRandom = (float)missionAmount.mealDouble;
		} else if (countTypeRandomString == "mealDoubleRandom") {
			countTypeRandom = (float)missionAmount.mealDoubleRandom;
		} else if (countTypeRandomString == "mealTriple") {
			countTypeRandom = (float)missionAmount.mealTriple;
		} else if (countTypeRandomString == "mealTripleRandom") {
			countTypeRandom = missionAmount.mealTripleRandom;
		} else if (countTypeRandomString == "mealSuper") {
			countTypeRandom = (float)missionAmount.mealSuper;
		} else if (countTypeRandomString == "mealSuperRandom") {
			countTypeRandom = missionAmount.mealSuperRandom;
		} else if (countTypeRandomString == "scores") {
			countTypeRandom = (float)missionAmount.scores;
		} else if (countTypeRandomString == "scoresRandom") {
			countTypeRandom = (float)missionAmount.scoresRandom;
		} else if (countTypeRandomString == "coins") {
			countTypeRandom = (float)missionAmount.coins;
		} else if (countTypeRandomString == "coinsRandom") {
			countTypeRandom = (float)missionAmount.coinsRandom;
		} else if (countTypeRandomString == "obstaclePiranhas") {
			countTypeRandom = (float)missionAmount.obstaclePiranhas;
		} else if (countTypeRandomString == "obstaclePiranhasRandom") {
			countTypeRandom = (float)missionAmount.obstaclePiranhasRandom;
		} else if (countTypeRandomString == "obstacleSpiders") {
			countTypeRandom = (float)missionAmount.obstacleSpiders;
		} else if (countTypeRandomString == "obstacleSpidersRandom") {
			countTypeRandom = (float)missionAmount.obstacleSpidersRandom;
		} else if (countTypeRandomString == "obstacleRocks") {
			countTypeRandom = (float)missionAmount.obstacleRocks;
		} else if (countTypeRandomString == "obstacleRocksRandom") {
			countTypeRandom = (float)missionAmount.obstacleRocksRandom;
		} else if (countTypeRandomString == "obstacleLadybugs") {
			countTypeRandom = (float)missionAmount.obstacleLadybugs;
		} else if (countTypeRandomString == "obstacleLadybugsRandom") {
			countTypeRandom = (float)missionAmount.obstacleLadybugsRandom;
		} else if (countTypeRandomString == "tongueFires") {
			countTypeRandom = (float)missionAmount.tongueFires;
		} else if (countTypeRandomString == "tongueFiresRandom") {
			countTypeRandom = (float)missionAmount.tongueFiresRandom;
		} else if (countTypeRandomString == "secondsPlayed") {
			countTypeRandom = (float)missionAmount.secondsPlayed;
		} else if (countTypeRandomString == "secondsPlayedRandom") {
			countTypeRandom = (float)missionAmount.secondsPlayedRandom;
		} else if (countTypeRandomString == "runDistance") {
			countTypeRandom = (float)missionAmount.runDistance;
		} else if (countTypeRandomString == "runDistanceRandom") {
			countTypeRandom = (float)missionAmount.runDistanceRandom;
		}


		// Target = floor(points × (base + r × spread)), with r uniform in [−1, 1]. Example: base
		// 10, spread 2, points 3 and r 0.5 give floor(3 × 11) = 33. A count type with no matching
		// field leaves both values at 0, which gives 0 before the caller's floors apply.
		float coefficient = countTypeNumber + UnityEngine.Random.Range(-1f,1f) * countTypeRandom;
		return Mathf.FloorToInt (points * coefficient);
	}

	/// <summary>
	/// Picks a reward tier by points: below 10 uses entry 0, 10 up to 100 uses entry 1, and 100 and
	/// up uses entry 2, so the list must hold the entry the points need. Each reward is points ×
	/// (base + r × spread), with its own r in [−1, 1], truncated toward zero. For example, points
	/// 7.33, coins 10, spread 2 and r 0 give 73.
	/// </summary>
	private RewardsInfo RandomRewardsForPoints (float points)  
	{
		RewardsInfo rewardInfo = null;
		
		if (points >= 100) {
			rewardInfo = MissionDataV2.INSTANCE.GetRewardsInfoList()[2];
		} else if (points >= 10) {
			rewardInfo = MissionDataV2.INSTANCE.GetRewardsInfoList()[1];
		} else {
			rewardInfo = MissionDataV2.INSTANCE.GetRewardsInfoList()[0];
		}
		
		int coins = (int)(points * (rewardInfo.coins + rewardInfo.coinsRandom * UnityEngine.Random.Range(-1f,1f)));
		int xp = (int)(points * (rewardInfo.xp + rewardInfo.xpRandom * UnityEngine.Random.Range(-1f,1f)));
		int diamonds = (int)(points * (rewardInfo.diamonds + rewardInfo.diamondsRandom * UnityEngine.Random.Range(-1f,1f)));
		RewardsInfo rewards = new RewardsInfo ();
		rewards.coins = coins;
		rewards.xp = xp;
		rewards.diamonds = diamonds;
		Debug.Log ("randomRewardsForPoints: " + points + "Reward: " + rewards);
        return rewards;
	}

	/// <summary>
	/// Same caching pattern as ActiveMissions. UpdateMissionNamesAndStatus sets the flag so the
	/// next call rebuilds, and an empty cache is rebuilt on every call.
	/// </summary>
	public List<MissionInfo> ActiveMissionNamesAndStatus ()
	{
		if (updateMissionNamesAndStatus) {
			updateMissionNamesAndStatus = false;
			FindOrUpdateActiveMissionNamesAndStatus ();
		} else {
			if(activeMissionNamesAndStatus.Count > 0){
				return activeMissionNamesAndStatus;
			}else{
				FindOrUpdateActiveMissionNamesAndStatus ();
			}
		}
		return activeMissionNamesAndStatus;
	}

	public void UpdateMissionNamesAndStatus ()
	{
		updateMissionNamesAndStatus = true;
	}

	/// <summary>
	/// Builds a display copy of each active mission, with text lines and a new status computed from
	/// StatisticModel progress; the stored status flag is ignored. The copies carry the count type
	/// and rewards, but rangeType and amount keep their defaults.
	/// </summary>
	public void FindOrUpdateActiveMissionNamesAndStatus ()
	{
		activeMissionNamesAndStatus.Clear ();
		foreach (MissionInfo missionInfo in ActiveMissions()) {
			STCountType countType = missionInfo.countType;
			STRangeType rangeType = missionInfo.rangeType;
			
			float amount = missionInfo.amount;

			float currentAmount = StatisticModel.INSTANCE.GetAmountFromCountType (countType,rangeType);
			float amountLeft = amount - currentAmount;
			float amountOrigin = amount;
			float amountLeftClone = amount - currentAmount;
			// Seconds targets are shown in minutes in the text only. A target of 120 with 30 done
			// gives 2 and 1.5, while amountLeft and status still use seconds.
			if (countType == STCountType.COUNT_SECONDS_PLAYED) {
				amountOrigin /= 60f;
				amountLeftClone /= 60f;
			}
			// The format string comes from MissionDataV2 and receives the full target as argument
			// 0.
			string missionFormat = string.Format (MissionDataV2.INSTANCE.MissionNameFormatWithCountType(countType,rangeType), amountOrigin);
			Debug.Log (missionFormat);
			// Splits on the two characters slash and n, not on a newline. The text after the first
			// marker becomes the second line, and any further parts are dropped.
			string[] missionMessageArray = Regex.Split (missionFormat, "/n");
			string missionMessageFirstLine = missionMessageArray [0];
			string missionMessageSecondLine = null;
			if (missionMessageArray.Length > 1) {
				missionMessageSecondLine = missionMessageArray [1];
			}
			// The remaining-amount note is added only after some progress and before completion.
			// It is appended to the first line when the format had no second part, used as the
			// second line when that part was empty, and appended to the second line otherwise.
			// secondLine is never null after this block.
			if (amountLeft > 0 && currentAmount != 0) {
				if (missionMessageSecondLine == null) {
					missionMessageFirstLine += " " + string.Format (MissionDataV2.INSTANCE.AmountLeftFormatForCountType (countType), amountLeftClone);
					missionMessageSecondLine = string.Empty; 
				}
				else if (string.IsNullOrEmpty (missionMessageSecondLine)) {
					missionMessageSecondLine = string.Format (MissionDataV2.INSTANCE.AmountLeftFormatForCountType (countType), amountLeftClone);
				}
				else {
					missionMessageSecondLine += " " + string.Format (MissionDataV2.INSTANCE.AmountLeftFormatForCountType (countType), amountLeftClone);
				}
			} else {
				if (missionMessageSecondLine == null) {
					missionMessageSecondLine = string.Empty;
				}
			}
			
			bool status = false;
			// A mission counts as complete once progress reaches or passes the target; for
			// example, 30 done against 30 gives amountLeft 0.
			if (amountLeft <= 0) {
				status = true;
			}
			MissionInfo updatedMissionInfo = new MissionInfo ();
			updatedMissionInfo.firstLine = missionMessageFirstLine;
			updatedMissionInfo.secondLine = missionMessageSecondLine;
			updatedMissionInfo.status = status;
			updatedMissionInfo.coins = missionInfo.coins;
			updatedMissionInfo.xp = missionInfo.xp;
			updatedMissionInfo.diamonds = missionInfo.diamonds;
			updatedMissionInfo.countType = missionInfo.countType;
			activeMissionNamesAndStatus.Add (updatedMissionInfo);
		}
	}

	/// <summary>
	/// Clears the StatisticModel counters of every count type MissionDataV2 lists for one range,
	/// casting each model's number to STCountType.
	/// </summary>
	public void ClearAllStatsForRangeType (STRangeType rangeType)
	{
		List<CountTypeModel> allCountTypes = MissionDataV2.INSTANCE.GetAllCountTypes ();
		foreach (CountTypeModel countTypeModel in allCountTypes) {
			StatisticModel.INSTANCE.ClearCountType ((STCountType)countTypeModel.number, rangeType);
		}
	}

	/// <summary>
	/// Always clears the mission-start counter, whatever range the mission itself uses.
	/// </summary>
	private void ClearMissionStatsForCountType (string countTypeString)
	{
		StatisticModel.INSTANCE.ClearCountType (MissionDataV2.INSTANCE.CountTypeFromString (countTypeString), STRangeType.RANGE_MISSION_START);
	}

	/// <summary>
	/// For active missions in the given range that have not reached their target, clears their
	/// counter and flags the display list for a rebuild. Completed missions keep their progress. It
	/// reads the activeMissions field directly, so it sees only missions already loaded.
	/// </summary>
	private void ClearUncompletedActiveMissionStatsForRangeType (STRangeType rangeType)
	{
		foreach (MissionInfo activeMissionInfo in activeMissions) {
			STCountType countType = activeMissionInfo.countType;
			STRangeType rangeTypeIn = activeMissionInfo.rangeType;
			
			if (rangeType != rangeTypeIn) {
				continue;
			}
			float amount = activeMissionInfo.amount;
			
			float currentAmount = StatisticModel.INSTANCE.GetAmountFromCountType (countType,rangeTypeIn);
			float amountLeft = amount - currentAmount;
			bool completed = false;
			if (amountLeft <= 0) {
				completed = true;
			}
			
			if (!completed) {
				StatisticModel.INSTANCE.ClearCountType (countType, rangeTypeIn);
				UpdateMissionNamesAndStatus ();
			}
		}
	}
}
