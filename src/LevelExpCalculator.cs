/*
 * Turns finished endless runs into stored experience, raises the character level against
 * cumulative thresholds, and maps levels to rewards and skin names to ids.
 * FinishGameWithEndlessLevel passes a base award plus a bonus to AddCharacterExperience. That
 * method scales the award, saves the new total in PlayerInfo, and raises the level while the total
 * meets the summed cost of every level so far. One lazily created instance is shared through
 * INSTANCE.
 */
using System;
using System.Text;
using UnityEngine;

public class LevelExpCalculator
{
    private static LevelExpCalculator mInstance = null; 
    public static LevelExpCalculator INSTANCE
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new LevelExpCalculator();
            }
            return mInstance;
        }
    }
    
    private float mPreviousLevel;
    public float PreviousLevel
    {
        get { return mPreviousLevel; }
    }
    
    public int GetExpForEndlessLevelAchieved(int endlessLevel)
    {
        // For currenLevel 12: 12 / 5 = 2.4 rounds to 2, so 2 * 100 + 200 = 400.
        int exp = Mathf.RoundToInt(GameManager.currenLevel / 5f) * 100;

        return 200 + exp;
    }

    void AddCharacterExperience(int moreExp)
    {
        int totalExp;
        // Unless the maturity bonus applies, the award is replaced by two truncated shares: an
        // award of 100 with 0.5 stored under Xp_and_Coins adds 130 + 50 = 180 to the current
        // total.
        if (!DataBase.Instance.BonusMaturity())
        {
            totalExp = CharacterExperience() + (int)(moreExp * 1.3f) + (int)(moreExp * PlayerPrefs.GetFloat("Xp_and_Coins"));
        }
        else
        {
            totalExp = CharacterExperience() + moreExp;
        }

        // Experience is cumulative and is not reset when a level is gained.
        PlayerInfo.INSTANCE.LevelExp = totalExp;

        bool shouldLevelUp = false;

        // Compared with the cumulative cost of every level up to the current one; below, a level
        // is gained for each threshold the total passes.
        if (totalExp >= TotalExpToLevelUpForLevel(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL)))
        {
            shouldLevelUp = true;
        }

        // Taken before the loop, so PreviousLevel holds the level from before this award.
        mPreviousLevel = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL);

        if (shouldLevelUp)
        {
            // From level 1 with 1000, the total meets 400 and then 1000, and stops below 1600,
            // ending at level 3; levelUp then runs once however many levels were gained.
            while (totalExp >= TotalExpToLevelUpForLevel(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL)))
            {
                PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.LEVEL, 1, true);
            }

            mScript.Instance.levelUp();
        }
    }

    public int CharacterExperience()
    {
        return PlayerInfo.INSTANCE.LevelExp;
    }

    public int CurrentExperiencePercentageInteger()
    {
        int characterLevel = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL);
        int characterExperience = CharacterExperience();
        int totalExperienceForNextLevel = ExpNeededToLevelUpForLevel(characterLevel);

        // This equals the experience beyond the previous threshold: level 2 with 700 gives 600 -
        // (1000 - 700) = 300, or 50 percent.
        int currentExperiencePercentage = totalExperienceForNextLevel - 
            (TotalExpToLevelUpForLevel(characterLevel) - characterExperience);
            
        return  (int)((float)currentExperiencePercentage / (float)totalExperienceForNextLevel * 100f);
    }

    int ExpNeededToLevelUpForLevel(int level)
    {
        // Level 1: 3.12 + 0.5 = 3.62 → 3, minus 1, times 200 = 400; level 2: 4.24 → 4 → 3 → 600.
        // From level 0 upward it is at least 400, so the percentage never divides by zero.
        int returnValue = (int)(3f * Mathf.Pow(1.04f, level) + 0.5f * level);

        returnValue--;

        return returnValue * 200;
    }

    int TotalExpToLevelUpForLevel(int level)
    {
        int sum = 0;
        // Level 2 needs 400 + 600 = 1000 in total; below level 1 the sum is 0.
        for (int i = 1; i <= level; i++ )
        {
            int exp = ExpNeededToLevelUpForLevel(i);
            sum += exp;
        }
        return sum;
    }

    public float GetSkinXPBonusPercent()
    {
        if (GameManager.modeGame == 1)
        {
            // Applies only in game mode 1 with the level skin, giving a random value from 0.4 to
            // 1.2.
            if (INSTANCE.SelectedSkin().Equals("level"))
            {
                return 0.4f + UnityEngine.Random.Range(0f, 1f) * 0.8f;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Matches are case-sensitive; SkinFromInt inverts this mapping, an unknown name gives 0 and an
    /// unknown id gives null.
    /// </summary>
    int IntFromSkin(string skin)
    {
        if (skin.Equals("green"))
            return 1;
        if (skin.Equals("tongue"))
            return 2;
        if (skin.Equals("gold"))
            return 3;
        if (skin.Equals("fast"))
            return 4;
        if (skin.Equals("level"))
            return 5;
        if (skin.Equals("piranha"))
            return 6;
        if (skin.Equals("spider"))
            return 7;
        if (skin.Equals("stone"))
            return 8;
        if (skin.Equals("obstacles"))
            return 9;
        return 0; 
    }

    string SkinFromInt(int skinInt)
    {
        if (skinInt == 1)
            return "green";
        if (skinInt == 2)
            return "tongue";
        if (skinInt == 3)
            return "gold";
        if (skinInt == 4)
            return "fast";
        if (skinInt == 5)
            return "level";
        if (skinInt == 6)
            return "piranha";
        if (skinInt == 7)
            return "spider";
        if (skinInt == 8)
            return "stone";
        if (skinInt == 9)
            return "obstacles";
        return null;
    }

    public string SelectedSkin()
    {
        return PlayerPrefs.GetString("kKeySkinSelected");
    }

    public void SetSelectedSkin(string skin)
    {
        PlayerPrefs.SetString("kKeySkinSelected", skin);
    }

    public RewardsInfo RewardsForLevelUpCharacterLevel(int newCharacterLevel)
    {
        int hearts = 0;
        int coins = 0;
        int diamonds = 1;
        
        if (newCharacterLevel == 2)
        {
            coins += 300;
        }
        
        // Bonuses stack: level 10 gets 100 + 900 coins and 1 + 4 diamonds, level 30 also gets 5
        // hearts, and level 2 gets 300 + 100 coins with the base single diamond.
        if (newCharacterLevel % 3 == 0)
        {
            hearts += 5;
        }
        
        if (newCharacterLevel % 2 == 0)
        {
            coins += 100;
        }
        
        if (newCharacterLevel % 10 == 0)
        {
            coins += 900; 
        }

        if (newCharacterLevel % 5 == 0)
        {
            diamonds += 4;
        }

        RewardsInfo rewardsInfo = new RewardsInfo();
        rewardsInfo.coins          = coins;
        rewardsInfo.hearts         = hearts;
        rewardsInfo.diamonds       = diamonds;

        return rewardsInfo;
    }

    public void FinishGameWithEndlessLevel(int endlessLevel, int bonusXp)
    {
        int xp = GetExpForEndlessLevelAchieved(endlessLevel);
        
        // The bonus is added before AddCharacterExperience, so it gets the same multipliers as the
        // base award.
        xp += bonusXp;

        AddCharacterExperience(xp);
    }
}
