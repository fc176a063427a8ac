/*
 * Drives the missions screen. Start wires each button's onClick to show or hide panels, fills the
 * mission labels, then runs the daily login check. The tab handlers share curPanel, which holds
 * the tab panel currently shown so the next tab can hide it. RefreshAndCheckValues clamps each
 * daily counter in DataBase's missionValue to its target, shows it as progress text, awards active
 * points once per completed mission, then saves. Challenge entries come from MissionModelCal and
 * are written into parallel label arrays by index.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

    #region Singleton
    private static MissionManager instance;
    /// <summary>
    /// Found lazily with FindObjectOfType on first access and cached; null if no MissionManager is
    /// in the scene.
    /// </summary>
    public static MissionManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
            return instance;
        }
    }
    #endregion

    public UIEventListener exitBtn,
                           rewardExit,
                           daily,
                           challenge,
                           promotion,
                           menuMissionBtn,
                           rewardBtn,
                           dailyLogin;
    /// <summary>
    /// curPanel may start null; each tab handler checks it before hiding it.
    /// </summary>
    public GameObject curPanel,
                   challengePanel,
                   promotionPanel,
                   missionPanel,
                   dailyPanel,
                   rewardPanel,
                   thePanel,
                   scrollDaily,
                   rewardScroll;

    public UILabel activePointLab;

    public UILabel hundredCandyLab;
    public UILabel DoubleMeals_5Lab;
    public UILabel HundredMeterLab;
    public UILabel Tongue200Lab;
    public UILabel Lose10HeartLab;
    public UILabel DodgePiranhaLab;
    public UILabel DodgeSpiderLab;
    public UILabel DodgeStoneLab;
    public UILabel EatLadyBugLab;
    public UILabel coinLab_LVP, diaLab_LVP;

    public UILabel      levelLab;
    /// <summary>
    /// Parallel arrays indexed by challenge slot; each needs at least as many entries as
    /// MissionModelCal reports active missions.
    /// </summary>
    public UILabel[]    missionLabel;
    public UILabel[]    expLab;
    public UILabel[]    coinLab;
  
	
	void Start () 
    {
        // Debug output only; GetInt returns 0 for a missing key.
        print("GameConfig.PRF_DOUBLE_MEAL    " + PlayerPrefs.GetInt("prf double"));
        print("GameConfig.PRF_COMBOS     " + PlayerPrefs.GetInt("prf combos"));

        // Closing also hides the daily scroll, which is switched separately from missionPanel.
        exitBtn.onClick = delegate(GameObject g) 
        {
            missionPanel.SetActive(false);
            scrollDaily.SetActive(false);
        };

        // Each tab handler hides the previous tab, shows its own and records it in curPanel; only
        // the daily tab shows scrollDaily.
        promotion.onClick = delegate(GameObject g) 
        {
			if(curPanel != null)
				curPanel.SetActive(false);
            promotionPanel.SetActive(true);
            scrollDaily.SetActive(false);
            curPanel = promotionPanel;

            // Shows the rewards for reaching the next level: at level 4 it asks for level 5's
            // coins and diamonds.
            int nextLevel = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL)+1;
            RewardsInfo rewards = LevelExpCalculator.INSTANCE.RewardsForLevelUpCharacterLevel(nextLevel);

            levelLab.text = nextLevel.ToString();
            coinLab_LVP.text = rewards.coins.ToString();
            diaLab_LVP.text = rewards.diamonds.ToString();

        };

        daily.onClick = delegate(GameObject g) 
        {
			if(curPanel != null)
				curPanel.SetActive(false);
            dailyPanel.SetActive(true);
            curPanel = dailyPanel;
            
            scrollDaily.SetActive(true);
        };

        challenge.onClick = delegate(GameObject g)
        {
			if(curPanel != null)
				curPanel.SetActive(false);
            scrollDaily.SetActive(false);
            challengePanel.SetActive(true);
            curPanel = challengePanel;
            // Refreshes the challenge list each time the tab is opened.
            OnChallengeRelease();
        };

        menuMissionBtn.onClick = delegate(GameObject g) 
        {
            missionPanel.SetActive(true);
            // Reopening the menu restores the daily scroll only when the daily tab was the last
            // one shown.
            if(curPanel == dailyPanel)
                scrollDaily.SetActive(true);
            
        };

        rewardExit.onClick = delegate(GameObject g) 
        {
            rewardPanel.SetActive(false);
            rewardScroll.SetActive(false);
            missionPanel.SetActive(true);
        };

        rewardBtn.onClick = delegate(GameObject g)
        {
            rewardScroll.SetActive(true);
            rewardPanel.SetActive(true);
            // Active points are read fresh on each open, so points added since Start appear.
            activePointLab.text = DataBase.Instance.missionValue.activePoint.ToString();
            missionPanel.SetActive(false);

        };
        dailyLogin.onClick = delegate(GameObject g) 
        {
            DailyMission.Instance.AllPanels.SetActive(true);
        };



        #region update label
        // Runs before DailyLogin below, so the labels show the stored counters as they stand at
        // Start.
        RefreshAndCheckValues();
        #endregion

        DailyMission.Instance.DailyLogin();

        // On a new day the invite-friend key is deleted, clearing that stored state.
        if (DailyMission.Instance.AnotherDay())
            PlayerPrefs.DeleteKey(Prefs.inviteFriend);
	}	

	void OnChallengeRelease()
	{
		// Updates the active mission list before it is read.
		MissionModelCal.INSTANCE.FindOrUpdateActiveMissionNamesAndStatus();

		// The list is fetched again on every pass. With three active missions, slots 0 to 2 are
		// written and any later labels keep their old text.
		for(int i=0; i < MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus().Count; i++)
		{
			MissionInfo curMissionInfo = MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[i];
			missionLabel[i].text = curMissionInfo.firstLine + "\n" + curMissionInfo.secondLine;
			expLab[i].text = curMissionInfo.xp.ToString();
			coinLab[i].text = curMissionInfo.coins.ToString();
		}
	}

    void AnaliscIsFBInit(GameObject e)
    {
        // Unsubscribes itself first, so each subscription runs it at most once, whether or not
        // Facebook is ready.
        UpdateEvent.OnUpdateEvent -= AnaliscIsFBInit;
        if(FB.IsInitialized)
        {
            FacebookAPI.Instance.LoginEnter();
        }
    }

    public void RefreshAndCheckValues()
    {
        #region MissionManager

        // Every block below follows one pattern. A counter at or above its target is clamped to
        // it, shown as target/target, and adds 5 active points the first time its boolDic flag is
        // false. Below the target, the counter is only shown. Example: HundredCandys at 130
        // becomes 100, shows 100/100, and adds 5 if its flag is unset.
        if (DataBase.Instance.missionValue.DoubleMealFiveTime >= 5)
        {
            DataBase.Instance.missionValue.DoubleMealFiveTime = 5;
            DoubleMeals_5Lab.text = DataBase.Instance.missionValue.DoubleMealFiveTime.ToString() + "/5";

            // The flag stops repeat awards when this method runs again.
            if(!DataBase.Instance.boolDic["DoubleMealFiveTime"])
            {
                DataBase.Instance.boolDic["DoubleMealFiveTime"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            DoubleMeals_5Lab.text = DataBase.Instance.missionValue.DoubleMealFiveTime.ToString() + "/5";
        }

        if (DataBase.Instance.missionValue.HundredCandys >= 100)
        {
            DataBase.Instance.missionValue.HundredCandys = 100;
            hundredCandyLab.text = DataBase.Instance.missionValue.HundredCandys.ToString() + "/100";

            if(!DataBase.Instance.boolDic["HundredCandys"])
            {
                DataBase.Instance.boolDic["HundredCandys"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            hundredCandyLab.text = DataBase.Instance.missionValue.HundredCandys.ToString() + "/100";
        }

        if (DataBase.Instance.missionValue.run_A_Hundred_metter >= 100)
        {
            DataBase.Instance.missionValue.run_A_Hundred_metter = 100;
            HundredMeterLab.text = DataBase.Instance.missionValue.run_A_Hundred_metter.ToString() + "/100";

            // The boolDic key here is spelled differently from the field; the key as written is
            // what guards this award.
            if(!DataBase.Instance.boolDic["runAHundredmetter"])
            {
                DataBase.Instance.boolDic["runAHundredmetter"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            HundredMeterLab.text = DataBase.Instance.missionValue.run_A_Hundred_metter.ToString() + "/100";
        }

        if (DataBase.Instance.missionValue.TongueOut_200 >= 200)
        {
            DataBase.Instance.missionValue.TongueOut_200 = 200;
            Tongue200Lab.text = DataBase.Instance.missionValue.TongueOut_200.ToString() + "/200";

            if(!DataBase.Instance.boolDic["TongueOut_200"])
            {
                DataBase.Instance.boolDic["TongueOut_200"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            Tongue200Lab.text = DataBase.Instance.missionValue.TongueOut_200.ToString() + "/200";
        }

        // Targets differ per mission: 10 here and for piranhas, 5, 100 or 200 for others. The
        // award is always 5 points.
        if (DataBase.Instance.missionValue.Losing_10_Heart >= 10)
        {
            DataBase.Instance.missionValue.Losing_10_Heart = 10;
            Lose10HeartLab.text = DataBase.Instance.missionValue.Losing_10_Heart.ToString() + "/10";

            if(!DataBase.Instance.boolDic["Losing_10_Heart"])
            {
                DataBase.Instance.boolDic["Losing_10_Heart"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            Lose10HeartLab.text = DataBase.Instance.missionValue.Losing_10_Heart.ToString() + "/10";
        }

        if (DataBase.Instance.missionValue.DodgePiranha_10 >= 10)
        {
            DataBase.Instance.missionValue.DodgePiranha_10 = 10;
            DodgePiranhaLab.text = DataBase.Instance.missionValue.DodgePiranha_10.ToString() + "/10";

            if(!DataBase.Instance.boolDic["DodgePiranha_10"])
            {
                DataBase.Instance.boolDic["DodgePiranha_10"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            DodgePiranhaLab.text = DataBase.Instance.missionValue.DodgePiranha_10.ToString() + "/10";
        }

        if (DataBase.Instance.missionValue.DodgeSpider_5 >= 5)
        {
            DataBase.Instance.missionValue.DodgeSpider_5 = 5;
            DodgeSpiderLab.text = DataBase.Instance.missionValue.DodgeSpider_5.ToString() + "/5";
            
            if(!DataBase.Instance.boolDic["DodgeSpider_5"])
            {
                DataBase.Instance.boolDic["DodgeSpider_5"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            DodgeSpiderLab.text = DataBase.Instance.missionValue.DodgeSpider_5.ToString() + "/5";
        }

        if (DataBase.Instance.missionValue.DodgeStone_5 >= 5)
        {
            DataBase.Instance.missionValue.DodgeStone_5 = 5;
            DodgeStoneLab.text = DataBase.Instance.missionValue.DodgeStone_5.ToString() + "/5";

            if(!DataBase.Instance.boolDic["DodgeStone_5"])
            {
                DataBase.Instance.boolDic["DodgeStone_5"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            DodgeStoneLab.text = DataBase.Instance.missionValue.DodgeStone_5.ToString() + "/5";
        }

        if (DataBase.Instance.missionValue.EatLadyBug_5 >= 5)
        {
            DataBase.Instance.missionValue.EatLadyBug_5 = 5;
            EatLadyBugLab.text = DataBase.Instance.missionValue.EatLadyBug_5.ToString() + "/5";

            if(!DataBase.Instance.boolDic["EatLadyBug_5"])
            {
                DataBase.Instance.boolDic["EatLadyBug_5"] = true;
                DataBase.Instance.missionValue.activePoint += 5;
            }
        }
        else
        {
            EatLadyBugLab.text = DataBase.Instance.missionValue.EatLadyBug_5.ToString() + "/5";
        }

        // One save covers both the clamped counters and any active points added above.
        DataBase.Instance.SaveMissionValues();

        #endregion MissionManager
    }

}
