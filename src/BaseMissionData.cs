/*
 * Converts mission count and range names to and from their enum values using lookup tables built
 * in the constructor, and turns those values into localization keys for mission text. Each table
 * entry's number is cast straight to or from the enum, so these numbers must match the enums'
 * underlying values. The reward list and the per-range mission amounts are exposed through
 * getters, but this class never assigns them. When nothing matches, the lookups return a none
 * value, null, or 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class BaseMissionData
{
    protected List<RewardsInfo> mRewardInfoList;
    protected MissionAmountForOnePoint mGameStartMissionAmount;
    protected MissionAmountForOnePoint mMissionStartMissionAmount;
    private List<CountTypeModel> countTypes;
    private List<RangeTypeModel> rangeTypes;
    private List<MinimumCharacterLevel> minimumCharacterLevelList;
	
	public BaseMissionData()
	{
        // The same names appear in the minimum-level table below, and through
        // CountTypeStringFromCountType they become the base of the localization keys in
        // MissionNameFormatWithCountType.
        List<CountTypeModel> countTypeList = new List<CountTypeModel>();
        countTypeList.Add(new CountTypeModel{number = 1 , countName = "candies"});
        countTypeList.Add(new CountTypeModel{number = 2 , countName = "powerCandies"});
        countTypeList.Add(new CountTypeModel{number = 3 , countName = "candyMisses"});
        countTypeList.Add(new CountTypeModel{number = 4 , countName = "combos"});
        countTypeList.Add(new CountTypeModel{number = 5 , countName = "mealDouble"});
        countTypeList.Add(new CountTypeModel{number = 6 , countName = "mealTriple"});
        countTypeList.Add(new CountTypeModel{number = 7 , countName = "mealSuper"});
        countTypeList.Add(new CountTypeModel{number = 8 , countName = "scores"});
        countTypeList.Add(new CountTypeModel{number = 9 , countName = "coins"});
        countTypeList.Add(new CountTypeModel{number = 10, countName = "games"});
        countTypeList.Add(new CountTypeModel{number = 11, countName = "obstaclePiranhas"});
        countTypeList.Add(new CountTypeModel{number = 12, countName = "obstacleSpiders"});
        countTypeList.Add(new CountTypeModel{number = 13, countName = "obstacleRocks"});
        countTypeList.Add(new CountTypeModel{number = 14, countName = "obstacleLadybugs"});
        countTypeList.Add(new CountTypeModel{number = 15, countName = "tongueFires"});
        countTypeList.Add(new CountTypeModel{number = 16, countName = "heartsLost"});
        countTypeList.Add(new CountTypeModel{number = 17, countName = "secondsPlayed"});
        countTypeList.Add(new CountTypeModel{number = 18, countName = "runDistance"});
        countTypes = countTypeList;

        List<RangeTypeModel> rangeTypeList = new List<RangeTypeModel>();
        rangeTypeList.Add(new RangeTypeModel{number = 1, rangeName = "total"});
        rangeTypeList.Add(new RangeTypeModel{number = 2, rangeName = "missionStart"});
        rangeTypeList.Add(new RangeTypeModel{number = 3, rangeName = "gameStart"});
        rangeTypes = rangeTypeList;

        List<MinimumCharacterLevel> minimumLevelArray = new List<MinimumCharacterLevel>();
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "candies", minimumLevel = 1});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "powerCandies", minimumLevel = 3});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "candyMisses", minimumLevel = 1000});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "combos", minimumLevel = 2});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "mealDouble", minimumLevel = 8});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "mealTriple", minimumLevel = 8});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "mealSuper", minimumLevel = 8});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "scores", minimumLevel = 1});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "coins", minimumLevel = 1});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "games", minimumLevel = 8});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "obstaclePiranhas", minimumLevel = 4});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "obstacleSpiders", minimumLevel = 8});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "obstacleRocks", minimumLevel = 8});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "obstacleLadybugs", minimumLevel = 4});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "tongueFires", minimumLevel = 4});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "heartsLost", minimumLevel = 1000});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "secondsPlayed", minimumLevel = 5});
        minimumLevelArray.Add(new MinimumCharacterLevel{missionName = "runDistance", minimumLevel = 5});
        minimumCharacterLevelList = minimumLevelArray;

	}
	
    public STRangeType RangeTypeFromString(string rangeTypeString)
    {
        // Equals is an exact, case-sensitive match, and a null argument matches nothing and yields
        // RANGE_NONE. For example, "missionStart" finds number 2 and returns (STRangeType)2.
        RangeTypeModel rangeType = rangeTypes.FirstOrDefault(x => x.rangeName.Equals(rangeTypeString));
        if(rangeType != null)
        {
            return (STRangeType)rangeType.number;
        } else
        {
            return STRangeType.RANGE_NONE;
        }
    }

    public STCountType CountTypeFromString(string countTypeString)
    {
        // This uses the same exact match as the range lookup: "mealDouble" gives (STCountType)5,
        // and an unknown name gives COUNT_NONE.
        CountTypeModel countType = countTypes.FirstOrDefault(x => x.countName.Equals(countTypeString));
        if(countType != null)
        {
            return (STCountType)countType.number;
        } else
        {
            return STCountType.COUNT_NONE;
        }
    }

    /// <summary>
    /// Returns the internal list itself, so any change a caller makes to it also changes later
    /// lookups in this object.
    /// </summary>
    public List<CountTypeModel> GetAllCountTypes()
    {
        return countTypes;
    }

    public string RangeTypeStringFromRangeType(STRangeType rangeType)
    {
        // A value whose underlying number is not 1, 2 or 3 finds no entry and yields null.
        RangeTypeModel rangeTypeModel = rangeTypes.FirstOrDefault(x => x.number == (int)rangeType);
        if(rangeTypeModel != null)
        {
            return rangeTypeModel.rangeName;
        } else 
        {
            return null;
        }
    }

    public string CountTypeStringFromCountType(STCountType countType)
    {
        // A value whose underlying number falls outside 1 to 18 finds no entry and yields null.
        CountTypeModel countTypeModel = countTypes.FirstOrDefault(x => x.number == (int)countType);
        if(countTypeModel != null)
        {
            return countTypeModel.countName;
        } else
        {
            return null;
        }
    }


    public List<RewardsInfo> GetRewardsInfoList()
    {
        // Returns the field as it stands, which stays null until something assigns it.
        return mRewardInfoList;
    }
    
    public MissionAmountForOnePoint GetMissionAmountForOnePoint(STRangeType rangeType)
    {
        // Only the game-start and mission-start ranges have an amount; the total range and any
        // other value get null.
        if(rangeType == STRangeType.RANGE_GAME_START)
        {
            return mGameStartMissionAmount;
        }else if(rangeType == STRangeType.RANGE_MISSION_START)
        {
            return mMissionStartMissionAmount;
        }
        return null;
    }

    public int GetMinimumCharacterLevelByMissionName(string missionName)
    {
        // String == makes this an exact match; for example, "combos" gives 2 and "mealSuper" gives
        // 8.
        MinimumCharacterLevel currentCharacter = minimumCharacterLevelList.FirstOrDefault(x => x.missionName == missionName);
        if(currentCharacter != null)
        {
            return currentCharacter.minimumLevel;
        }else
        {
            //currently return 1 if cannot find the value
            return 1;
        }
    }

    public string MissionNameFormatWithCountType(STCountType countType, STRangeType rangeType)
    {
        // The total range, and any range other than the two below, adds no suffix, so the key is
        // just the count name.
        string suffixStringForRangeType = string.Empty;
        if(rangeType == STRangeType.RANGE_MISSION_START)
        {
            // Each range has its own suffix, so a one-game mission reads differently.
            suffixStringForRangeType = " (mission duration)";
        }else if(rangeType == STRangeType.RANGE_GAME_START)
        {
            suffixStringForRangeType = " (game duration)";
        }

        string localizationCountType = CountTypeStringFromCountType(countType);
        // Seconds played uses the key "minutesPlayed" in place of its table name, and any range
        // suffix is still appended after it.
        if(countType == STCountType.COUNT_SECONDS_PLAYED)
        {
            localizationCountType = "minutesPlayed";
        }
        // Example: the "combos" count with the game-start range gives the key "combos (game
        // duration)". A count type with no table entry yields a null name, which concatenates as
        // nothing and leaves only the suffix.
        string localizeKeyWithSuffix = localizationCountType + suffixStringForRangeType;

        return Localization.Localize(localizeKeyWithSuffix);
    }

    public string AmountLeftFormatForCountType(STCountType countType)
    {
        // Run distance and seconds played use the one-decimal key; every other count uses the
        // whole-number key.
        if((countType == STCountType.COUNT_RUN_DISTANCE) || (countType == STCountType.COUNT_SECONDS_PLAYED))
        {
            return Localization.Localize("(%.1f left)");
        } else {
            return Localization.Localize("(%.f left)");
        }
    }  
}
