/*
 * Runs the end-of-game screen for time attack mode. The base Start shows the "level_complete"
 * placement, logs analytics, saves mission stats and zeroes the level-up reward, and OnDestroy
 * stops all audio. The subclass calls base.Start first, then scales the title by language and
 * builds the results view. Score, coins and the star progress bar each count up one step per frame
 * in their own coroutine, each stopped by its own bool flag. A PlayerPrefs counter of Facebook
 * posts decides whether the bonus-coins marker shows, and Continue reloads the stage scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class BaseEndGameScript : MonoBehaviour
{
    public RewardsInfo rewardForLevelUp = new RewardsInfo();
    protected void OnBtnShareFBClicked() { }
    protected void OnBtnShareTwitterClicked() { }

    /// <summary>
    /// Every reward field is reset each time the screen opens, so no level-up reward carries over
    /// from an earlier screen.
    /// </summary>
    protected virtual void Start()
    {
        TaskLoader.Instance.ShowPlacement("level_complete");

        FlurryAgent.Instance.logEvent("Game Over screen");
        FlurryAgent.Instance.onPageView();

        StatisticModel.INSTANCE.SaveMissionToSDCard();
        rewardForLevelUp.coins = 0;
        rewardForLevelUp.xp = 0;
        rewardForLevelUp.diamonds = 0f;
        rewardForLevelUp.hearts = 0;
        rewardForLevelUp.coinsRandom = 0;
        rewardForLevelUp.xpRandom = 0;
        rewardForLevelUp.diamondsRandom = 0f;
    }
    /// <summary>
    /// Unity calls this when the screen is destroyed, for example when Continue loads another
    /// scene.
    /// </summary>
    private void OnDestroy()
    {
        AudioManager.Instance.StopMusicsAndSounds();
    }
    protected abstract void OnBtnContinueClicked();
}

public class EndGameTimeAttackScript : BaseEndGameScript
{
	public UILabel timeAttackEndGameTitleLabel;
	public GameObject endGameView;
	public GameObject endStars;
	public GameObject endGameGroupButtons;
	public UILabel endTitleLabel;
	public UILabel endScoreLabel;
	public UILabel endCoinLabel;
    public UILabel starLevel1Label;
    public UILabel starLevel2Label;
    public UILabel starLevel3Label;
    public UISlider endProgressBar;
    
	bool scoreUpdate;
	bool coinUpdate;
	bool starUpdate;

	public int scoreBase = 0;
	public int coinBase = 0;
	float starProgressBase = 0f;
	
	public GameObject plusCoins;

	protected override void Start()
	{
		base.Start();

        // LanguageID values above 6, except 10, get the smaller 60 scale; every other value, 10
        // included, gets 94.
        if (PlayerInfo.INSTANCE.LanguageID > 6 && PlayerInfo.INSTANCE.LanguageID != 10)
        {
            timeAttackEndGameTitleLabel.gameObject.transform.localScale = new Vector3(60, 60, 1);
        }
        else
        {
            timeAttackEndGameTitleLabel.gameObject.transform.localScale = new Vector3(94, 94, 1);
        }

		InitEndGameTimeAttackGUI ();

		// The stored value counts Facebook posts. A missing key is created at 0 and the marker
		// shows, and a count of 2 still shows it while 3 or more hides it.
		if (PlayerPrefs.HasKey ("POSTONFACEBOOKTHREETIMES"))
		{
			if (PlayerPrefs.GetInt("POSTONFACEBOOKTHREETIMES") < 3)
			{
				plusCoins.SetActive(true);
			}
			else
			{
				plusCoins.SetActive(false);
			}
		}
		else
		{
			PlayerPrefs.SetInt("POSTONFACEBOOKTHREETIMES", 0);
			plusCoins.SetActive(true);
		}
	}

	void OnBtnShareFBClicked()
	{
		if(FB.IsLoggedIn)
		{
			FacebookAPI.Instance.Post(scoreBase.ToString());
		}
		else
		{
			if(!GetComponent<FacebookAPI>())
			{
				this.gameObject.AddComponent<FacebookAPI>();
			}
			if(!GetComponent<UpdateEvent>())
			{	
				this.gameObject.AddComponent<UpdateEvent>();
			}
			// The handler unsubscribes itself on its first call, so each click triggers exactly
			// one init-or-login attempt.
			UpdateEvent.OnUpdateEvent += AnaliscIsFBInit;
		}
	}
	void AnaliscIsFBInit(GameObject e)
	{
		UpdateEvent.OnUpdateEvent -= AnaliscIsFBInit;
		if (FB.IsInitialized)
			FacebookAPI.Instance.LoginEnter();
		else
			FacebookAPI.Instance.DoInit();
	}

	protected override void OnBtnContinueClicked()
	{
		AudioManager.Instance.StopAudio ();
		// Audio is stopped before the scene changes; OnDestroy then stops music and sounds as the
		// object goes away.
		Application.LoadLevel ("StageScene");
	}


	void InitEndGameTimeAttackGUI()
	{
		int scores = EatCandy.score;
		int coins = EatCandy.mCoin;

        int stars = 0;
        float starsSlider = GameManager.starForStage;

		if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == 1)
		{
			AudioManager.Instance.SetAndPlayClip(AudioManager.Instance.scoreAudio_count_score_animate);
		}
		
		// Each flag must be true before its coroutine starts, because the loop runs only while the
		// flag holds and the coroutine clears it when the target is reached.
		scoreUpdate = true;
		scoreBase = 0;
		StartCoroutine(UpdateScoreOrCoinOrProgressBar(1, scores, 0f));

		coinUpdate = true;
		coinBase = 0;
		StartCoroutine(UpdateScoreOrCoinOrProgressBar(2, coins, 0f));

        // Stars are the whole part of starForStage, so 2.7 gives 2. The switch hides the threshold
        // label of each star earned, while 0 or more than 3 shows all three.
        stars = Mathf.FloorToInt(starsSlider);

        switch (stars)
        {
            case 1:
                starLevel1Label.gameObject.SetActive(false);
                break;
            case 2:
                starLevel1Label.gameObject.SetActive(false);
                starLevel2Label.gameObject.SetActive(false);
                break;
            case 3:
                starLevel1Label.gameObject.SetActive(false);
                starLevel2Label.gameObject.SetActive(false);
                starLevel3Label.gameObject.SetActive(false);
                break;
            default:
                starLevel1Label.gameObject.SetActive(true);
                starLevel2Label.gameObject.SetActive(true);
                starLevel3Label.gameObject.SetActive(true);
                break;
        }


        starLevel1Label.text = GameManager.basePointforStar1.ToString();
        starLevel2Label.text = GameManager.basePointforStar2.ToString();
        starLevel3Label.text = GameManager.basePointforStar3.ToString();

        endStars.SetActive(true);
		foreach (Transform star in endStars.transform)
		{
			// Each child of endStars must be named with an integer, or Convert.ToInt32 throws. A
			// child named "2" is shown only when at least 2 stars were earned.
			if(System.Convert.ToInt32(star.gameObject.name) <= stars)
			{
				star.gameObject.SetActive(true);
			}
			else
			{
				star.gameObject.SetActive(false);		
			}
		}

        starUpdate = true;
        starProgressBase = 0f;
		// Dividing by 3 makes three stars fill the bar. For example, 1.5 targets 0.5, reached
		// after about 50 frames of 0.01 steps.
		StartCoroutine(UpdateScoreOrCoinOrProgressBar(3, 0, starsSlider / 3f));
	}

	/// <summary>
	/// Mode 1 animates the score and mode 2 the coins, both using amount. Mode 3 animates the
	/// slider and uses only targetProgress.
	/// </summary>
	IEnumerator UpdateScoreOrCoinOrProgressBar(int theMode, int amount, float targetProgress)
	{
		switch(theMode)
		{
		case 1:
			while(scoreUpdate)
			{
				// Counting by one per frame means a score of 500 takes 500 frames. An amount of 0
				// or less is clamped on the first step, which ends the loop.
				scoreBase += 1;
				if(scoreBase > amount)
				{
					scoreBase = amount;
				}
				if (scoreBase >= amount)
				{
					scoreUpdate = false;
					AudioManager.Instance.audioSourceScore.Stop();
				}
				endScoreLabel.text = scoreBase.ToString();
				yield return null;
			}
			break;
		case 2:
			while(coinUpdate)
			{
				coinBase += 1;
				
				// The coin target adds a truncated bonus fraction from "Xp_and_Coins", which
				// PlayerPrefs returns as 0 when the key is unset. For example, 40 coins at 0.25
				// gives a target of 50.
				if (coinBase >= amount + (int)(amount *PlayerPrefs.GetFloat("Xp_and_Coins")))
				{
					coinBase = amount + (int)(amount *PlayerPrefs.GetFloat("Xp_and_Coins"));
					coinUpdate = false;
				}
				
				endCoinLabel.text = coinBase.ToString();
				
				yield return null;
			}
			break;
		case 3:
			while(starUpdate)
			{
				// The clamp stops the bar exactly at the target instead of overshooting by up to
				// 0.01.
				starProgressBase += 0.01f;
				if (starProgressBase >= targetProgress)
				{
					starProgressBase = targetProgress;
					starUpdate = false;

				}
				endProgressBar.sliderValue = starProgressBase;
				yield return null;
			}
			break;
		}
	}

}
