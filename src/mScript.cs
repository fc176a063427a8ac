/*
 * A single MonoBehaviour that survives scene loads and handles in-game shop actions, reporting
 * each one to Umeng analytics. Call UIEventListenerAwake to wire the two clock buttons and the
 * continue button. A clock click only marks a choice when the player has enough coins; StartToPlay
 * then charges for the marked clock, raises a pending flag and loads MainGame, and CheckTime later
 * turns those flags into extra GameManager.timeAttack. XpItemSelect spends diamonds on an XP
 * bonus, and BuyMeleonCheck stores owned items in PlayerPrefs and recomputes the Xp_and_Coins
 * multiplier. The remaining methods mostly map item names to Umeng Buy, Pay, Bonus or level events
 * without changing game state.
 */
using UnityEngine;
using System.Collections.Generic;
using AnimationOrTween;


public class mScript : MonoBehaviour 
{
	/// <summary>
	/// AmanzingClockBtnClick selects this clock only while the UISprite on this button is named
	/// "timer".
	/// </summary>
	public GameObject mAmanzingClockBtn;          //要購買的莫名時鐘物件(未選取)
	public GameObject mMagicalClockBtn;           //要購買的神奇時鐘物件(未選取)
	public GameObject mContinueBtn;               //開始遊戲按鈕物件
	
	private string diamondAddPressedSprite = "unibar-diamond-add-button-pressed"; //Sprite's Name
	private string coinAddPressedSprite = "unibar-coin-add-button-pressed";    //Sprite's Name
	public GameObject SpecialItemContainer   = null;	//集合道具物件	
	/// <summary>
	/// StartToPlay charges 1000 coins when this mark is active. Each clock click handler turns one
	/// mark on and the other off, so one click leaves a single clock marked.
	/// </summary>
	public GameObject ACheck                 = null;  //莫名時鐘的Check V
	public GameObject BCheck                 = null;  //神奇時鐘的Check V

   //For Exchange Page
	public UIInput myInput;
	public string ExchangeGiftCode           = "ABCDEFG";

    /// <summary>
    /// StartToPlay sets these flags after charging for a clock, and CheckTime clears them once it
    /// has added that clock's time. Because this object is kept across scene loads, a flag set
    /// before MainGame loads is still set when CheckTime reads it there.
    /// </summary>
    public bool AmanzingClockPessed;
    public bool MagicalClockPessed;
    public string theXPItemNumber            = string.Empty;
    /// <summary>
    /// Holds every key bought while this object lives. BuyMeleonCheck appends to it and then writes
    /// every entry as flag 1 in PlayerPrefs, so earlier keys are written again and a key bought
    /// twice appears twice.
    /// </summary>
    public List<string> TheMeleonBuy         = new List<string>();
    public UILabel mExchangeLabel;
    public UILabel mInputExchangeCodeLabel;
    public bool isRefreshCandyShop           = false;
    public Camera mPopWindowCamera;
    /// <summary>
    /// UnlockMeleonCount reports only when this is exactly "COIN" or "DIAMOND". Any other value,
    /// including null, reports nothing.
    /// </summary>
    public string theCurrenType;

	private static mScript instance;
	/// <summary>
	/// Found with FindObjectOfType on first access and cached. If no mScript exists yet, it returns
	/// null and searches again on the next access.
	/// </summary>
	public static mScript Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof (mScript)) as mScript;
			}
			return instance;
		}
	}

	private void Awake()
	{
        // A copy made by loading this object's scene again goes, so the first one stays the
        // only one the scenes reach through Instance.
        if (Instance != this) { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);
        // The listener is optional. When it is unassigned, the exchange button is not wired and
        // Exchange runs only if something else calls it.
        if (exchangeBtn)
        {
            exchangeBtn.onClick = (g) => 
            {
                Exchange();
            };
        }
        // Starts the Umeng session with logging on. Every GA call in the rest of this class
        // reports through this session.
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Friday");
        Umeng.Analytics.SetLogEnabled(true);
        // Seeds the XP-and-coin multiplier at 0.02 (2%) on first run only. Later runs keep the
        // stored value, which CheckXPandCoinsDoubling sets from the owned chameleons.
        if (!PlayerPrefs.HasKey("Xp_and_Coins")) { PlayerPrefs.SetFloat("Xp_and_Coins", 0.02f); }//2%
        // Seeds the flag at 0 on first run only. Nothing in this class changes it afterward.
        if (!PlayerPrefs.HasKey("isBuyMeleon")) { PlayerPrefs.SetInt("isBuyMeleon", 0); }
	}	

    public UIEventListener exchangeBtn;
    public void Exchange()
    {
        // Reads the typed code from myInput.current and hands it to DataBase.CheckPassword. That
        // call decides the outcome; no check is done here.
        string passwordText = myInput.current.text;
        DataBase.Instance.CheckPassword(passwordText);
    }

    /// <summary>
    /// Empties both the exchange result label and the typed-code label.
    /// </summary>
    public void closeExchange()
    {
        mExchangeLabel.text = string.Empty;
        mInputExchangeCodeLabel.text = string.Empty;
    }

	/// <summary>
	/// Plays the click sound and charges for whichever clock marks are active: 1000 coins for
	/// ACheck and 3000 for BCheck. It raises the matching flag for CheckTime and logs each
	/// purchase, then hides the item container, loads MainGame and reports a time-attack start.
	/// </summary>
	private void StartToPlay(GameObject g)
	{
        print("Click StartToPlay");
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);

		//Activate Watch
		if( ACheck.active)
		{
			PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.COIN, 1000, true);          
            AmanzingClockPessed = true;
            Umeng.GA.Buy("驚奇碼表", 1, 1000);
		}

		if( BCheck.active)
		{
			PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.COIN, 3000, true);
            MagicalClockPessed = true;
            Umeng.GA.Buy("神奇碼表", 1, 3000);
        }
        SpecialItemContainer.SetActive(false);
		Application.LoadLevel("MainGame");
        countTimeAttack(true);

	} 
	  
	/// <summary>
	/// Marks the 1000-coin clock only when the player has at least 1000 coins and the button sprite
	/// is "timer". No coins are spent here; StartToPlay charges later.
	/// </summary>
	private void AmanzingClockBtnClick(GameObject g)
	{
        print("AmanzingClockBtnClick call");
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
		string timerState = mAmanzingClockBtn.GetComponent<UISprite>().spriteName.ToString() ;
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN) >= 1000 && timerState=="timer"){
			//Hide watch V
			ACheck.SetActive(true);
			BCheck.SetActive(false);
		}
	}

	/// <summary>
	/// Marks the 3000-coin clock and unmarks the other one, gated only by a balance of at least
	/// 3000 coins. As with the other clock, payment happens in StartToPlay.
	/// </summary>
	private void mMagicalClockBtnClick(GameObject g)
	{
        print("mMagicalClockBtnClick call");
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
		string timerState = mMagicalClockBtn.GetComponent<UISprite>().spriteName.ToString();
		if( PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN)>=3000){
			//Hide watch V
			ACheck.SetActive(false);
			BCheck.SetActive(true);
		}
	}

	/// <summary>
	/// Subscribes with +=, so each call adds another subscription and one click then runs the
	/// handler once per call made. The clock and continue buttons do nothing until this has been
	/// called.
	/// </summary>
	public void UIEventListenerAwake()
	{
		UIEventListener.Get(mAmanzingClockBtn).onClick += AmanzingClockBtnClick;//Buy ACheck time 1000
		UIEventListener.Get(mMagicalClockBtn).onClick += mMagicalClockBtnClick;//Buy BCheck time 3000
		UIEventListener.Get(mContinueBtn).onClick += StartToPlay;//Click Continue
	}

	/// <summary>
	/// Adds 5 to timeAttack for the 1000-coin clock and 10 for the 3000-coin clock, so 15 if both
	/// flags are set. Clearing each flag makes a second call add nothing until StartToPlay sets it
	/// again.
	/// </summary>
	public void CheckTime()
	{      
		if(AmanzingClockPessed==true)
		{  
            GameManager.timeAttack      += 5;
			AmanzingClockPessed          = false;
		}

        if (MagicalClockPessed == true)
        {  
            GameManager.timeAttack      += 10;
			MagicalClockPessed          = false;
		}
	}

	/// <summary>
	/// SpecialItem1 to 4 last 1, 3, 24 or 72 hours for 3, 5, 15 or 30 diamonds. Names other
	/// than SpecialItem1 to 4 charge nothing.
	/// </summary>
	public void XpItemSelect(string selectXPName)
	{
        print("in the buying XPbonus");
        // Snapshot of the balance taken before the switch. The success popup at the end shows only
        // if the balance dropped, so a failed price check or an unknown name shows nothing.
        int diamondsBefore = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND);

       switch(selectXPName)
        {
            case "SpecialItem1":
                // Each case checks its price against the balance, then plays the sound, deducts
                // the diamonds, logs the purchase and passes the hours to SetExpBonus. Too few
                // diamonds skips all of this. Example: SpecialItem3 with 20 diamonds leaves 5 and
                // sets 24 hours.
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND) >= 3)
                {
                    AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
                    PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.DIAMOND, 3, true);
                    Umeng.GA.Buy("1小時經驗加倍百分之30", 1, 3);
                    DataBase.Instance.SetExpBonus(1d);
                }
                break;
            case "SpecialItem2":
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND) >= 5)
                {
                    AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
                    PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.DIAMOND, 5, true);
                    Umeng.GA.Buy("3小時經驗加倍百分之30", 1, 5);
                    DataBase.Instance.SetExpBonus(3d);
                }
                break;
            case "SpecialItem3":
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND) >= 15)
                {
                    AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
                    PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.DIAMOND, 15, true);
                    Umeng.GA.Buy("24小時經驗加倍百分之30", 1, 15);
                    DataBase.Instance.SetExpBonus(24d);
                }
                break;
            case "SpecialItem4":
                if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND) >= 30)
                {
                    AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
                    PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.DIAMOND, 30, true);
                    Umeng.GA.Buy("72小時經驗加倍百分之30", 1, 30);
                    DataBase.Instance.SetExpBonus(72d);
                }
                break;
            default:  break;
        }
        if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND) < diamondsBefore)
            UniversalBarManager.INSTANCE.ShowXpBonusSucess();
	} 
    /// <summary>
    /// Reads the selected key from CandyMeleonNowSelect, logs its price, and stores 1 for every key
    /// in TheMeleonBuy. The flags must be written before CheckXPandCoinsDoubling runs, because it
    /// reads the ChameleonItem flags back from PlayerPrefs.
    /// </summary>
    public void BuyMeleonCheck()
    {
        string NowSelectMeleon  = PlayerPrefs.GetString("CandyMeleonNowSelect");
        TheMeleonBuy.Add(NowSelectMeleon);
        UnlockMeleonCount(NowSelectMeleon);
        foreach (string key in TheMeleonBuy)
        {
            print("now save is " + key);
            PlayerPrefs.SetInt(key, 1);
        }
        CheckXPandCoinsDoubling();
    }

    /// <summary>
    /// Sets Xp_and_Coins to 0.02 plus 0.02 for each ChameleonItem1 to 10 flagged 1. Example:
    /// two owned gives 0.06.
    /// </summary>
    void CheckXPandCoinsDoubling()//decide how many of xp and coins getting
    {
        // Resets to the base first, so repeated calls recount from zero owned and never stack.
        PlayerPrefs.SetFloat("Xp_and_Coins", 0.02f);
        // PlaceItem keys, also stored by BuyMeleonCheck, add nothing here.
        for (int index=1;index<11;index++)
        {
            if (PlayerPrefs.GetInt("ChameleonItem" + index) == 1)
            {
                // Reads the stored value back each pass, so the total grows by 0.02 per owned
                // item.
                PlayerPrefs.SetFloat("Xp_and_Coins", PlayerPrefs.GetFloat("Xp_and_Coins") + 0.02f);
            }
        }
    }

    /// <summary>
    /// Only logs the purchase price in the currency named by theCurrenType; it spends and unlocks
    /// nothing. Example: ChameleonItem2 logs 10000 under COIN and 125 under DIAMOND.
    /// </summary>
    void UnlockMeleonCount( string itemKey)
    {
        if (theCurrenType == "COIN")
        {
            switch (itemKey)
            {
                case "ChameleonItem1":
                    Umeng.GA.Buy("綠斑變色龍", 1, 5000d);
                    break;
                case "ChameleonItem2":
                    Umeng.GA.Buy("金色變色龍", 1, 10000d);
                    break;
                case "ChameleonItem3":
                    Umeng.GA.Buy("水色變色龍", 1, 10000d);
                    break;
                case "ChameleonItem4":
                    Umeng.GA.Buy("橘色變色龍", 1, 10000d);
                    break;
                case "ChameleonItem5":
                    Umeng.GA.Buy("藍色變色龍", 1, 30000d);
                    break;
                case "ChameleonItem6":
                    Umeng.GA.Buy("黑色變色龍", 1, 25000d);
                    break;
                case "ChameleonItem7":
                    Umeng.GA.Buy("灰色變色龍", 1, 25000d);
                    break;

                case "PlaceItem1":
                    Umeng.GA.Buy("森林夜", 1, 500d);
                    break;
                case "PlaceItem2":
                    Umeng.GA.Buy("海灘", 1, 1500d);
                    break;
                case "PlaceItem3":
                    Umeng.GA.Buy("沙漠荒谷", 1, 1500d);
                    break;
                case "PlaceItem4":
                    Umeng.GA.Buy("風車小徑", 1, 1500d);
                    break;
                case "PlaceItem5":
                    Umeng.GA.Buy("街道", 1, 1500d);
                    break;
                case "PlaceItem6":
                    Umeng.GA.Buy("宇宙", 1, 1500d);
                    break;
                default:
                    Debug.Log("Something Error");
                    break;
            }
        }
        else if (theCurrenType == "DIAMOND")
        {
            // ChameleonItem8 is priced only in this branch, so the same key under COIN falls to
            // the default and logs an error.
            switch (itemKey)
            {
                case "ChameleonItem1":
                    Umeng.GA.Buy("綠斑變色龍解鎖", 1, 50d);
                    break;
                case "ChameleonItem2":
                    Umeng.GA.Buy("金色變色龍解鎖", 1, 125d);
                    break;
                case "ChameleonItem3":
                    Umeng.GA.Buy("水色變色龍解鎖", 1, 125d);
                    break;
                case "ChameleonItem4":
                    Umeng.GA.Buy("橘色變色龍解鎖", 1, 125d);
                    break;
                case "ChameleonItem5":
                    Umeng.GA.Buy("藍色變色龍解鎖", 1, 200d);
                    break;
                case "ChameleonItem6":
                    Umeng.GA.Buy("黑色變色龍解鎖", 1, 200d);
                    break;
                case "ChameleonItem7":
                    Umeng.GA.Buy("灰色變色龍解鎖", 1, 200d);
                    break;
                case "ChameleonItem8":
                    Umeng.GA.Buy("紅色變色龍", 1, 650);
                    break;
                case "PlaceItem1":
                    Umeng.GA.Buy("森林夜解鎖", 1, 30d);
                    break;
                case "PlaceItem2":
                    Umeng.GA.Buy("海灘解鎖", 1, 30d);
                    break;
                case "PlaceItem3":
                    Umeng.GA.Buy("沙漠荒谷解鎖", 1, 30d);
                    break;
                case "PlaceItem4":
                    Umeng.GA.Buy("風車小徑解鎖", 1, 30d);
                    break;
                case "PlaceItem5":
                    Umeng.GA.Buy("街道解鎖", 1, 30d);
                    break;
                case "PlaceItem6":
                    Umeng.GA.Buy("宇宙解鎖", 1, 30d);
                    break;
                default:
                    Debug.Log("Something Error");
                    break;
            }
        }
    }

    /// <summary>
    /// Only reports to Umeng. Coin packs are logged as one Buy at a price; for example, "Coin 3"
    /// logs the 3000-coin pack at 25.
    /// </summary>
    public void BuyCoinAndDiamond(string ItemName)
    {
        switch (ItemName)
        {
            case "Coin 1":
                Umeng.GA.Buy("金幣x100", 1, 1d);
                break;
            case "Coin 2":
                Umeng.GA.Buy("金幣x1000", 1, 10d);
                break;
            case "Coin 3":
                Umeng.GA.Buy("金幣x3000", 1, 25d);
                break;
            case "Coin 4":
                Umeng.GA.Buy("金幣x7000", 1, 50d);
                break;
            case "Coin 5":
                Umeng.GA.Buy("金幣x15000", 1, 100d);
                break;

            // Diamond packs use Pay, with the amount paid first and the currency granted last. For
            // example, "Diamond 2" reports 60 paid for 80.
            case "Diamond 1":
                Umeng.GA.Pay(30, Umeng.GA.PaySource.Friday, 30);
                break;
            case "Diamond 2":
                Umeng.GA.Pay(60, Umeng.GA.PaySource.Friday, 80);
                break;
            case "Diamond 3":
                Umeng.GA.Pay(150, Umeng.GA.PaySource.Friday, 250);
                break;
            case "Diamond 4":
                Umeng.GA.Pay(300, Umeng.GA.PaySource.Friday, 575);
                break;
            case "Diamond 5":
                Umeng.GA.Pay(590, Umeng.GA.PaySource.Friday, 1340);
                break;
            case "Diamond 6":
                Umeng.GA.Pay(1490, Umeng.GA.PaySource.Friday, 4020);
                break;

            case "X5HeartBtn":
                Umeng.GA.Buy("5個愛心", 1, 5d);
                break;
            default:
                Debug.Log("Somthing Error in UniversalBar");
                break;
        }
    }

    /// <summary>
    /// Keys are shop sprite names, not in numeric order, and the logged unlock prices rise from 50
    /// to 300. An unknown name logs an error and reports nothing.
    /// </summary>
    public void BuyCandys(string CandyName)
    {
        switch (CandyName)
        {
            case "prima-shop-item-candy-6":
                Umeng.GA.Buy("辣椒糖果解鎖", 1, 50);
                break;
            case "prima-shop-item-candy-2":
                Umeng.GA.Buy("金幣糖果解鎖", 1, 100);
                break;
            case "prima-shop-item-candy-8":
                Umeng.GA.Buy("磁力糖果解鎖", 1, 150);
                break;
            case "prima-shop-item-candy-9":
                Umeng.GA.Buy("分數糖果解鎖", 1, 200);
                break;
            case "prima-shop-item-candy-7":
                Umeng.GA.Buy("黏性糖果解鎖", 1, 250);
                break;
            case "prima-shop-item-candy-11":
                Umeng.GA.Buy("彩豆糖果解鎖", 1, 300);
                break;
            default:
                Debug.Log("Something Error");
                break;
        }
    }

    /// <summary>
    /// The caller supplies the price, so the same CandyItem key can be logged at any upgrade cost.
    /// </summary>
    public void UpgradeCandy(string CandyName,int CandyUpgradePrice)
    {
        switch (CandyName)
        {
            case "CandyItem0":
                Umeng.GA.Buy("一般糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem1":
                Umeng.GA.Buy("辣椒糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem2":
                Umeng.GA.Buy("金幣糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem3":
                Umeng.GA.Buy("磁力糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem4":
                Umeng.GA.Buy("分數糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem5":
                Umeng.GA.Buy("黏性糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem6":
                Umeng.GA.Buy("彩豆糖果", 1, CandyUpgradePrice);
                break;
            case "CandyItem7":
                Umeng.GA.Buy("愛心糖果", 1, CandyUpgradePrice);
                break;
            default:
                Debug.Log("Something Error");
                break;
        }
    }

    /// <summary>
    /// Reports a 150 payment that grants 250, together with the ad-removal item; nothing else is
    /// changed.
    /// </summary>
    public void noAds()
    {
        Umeng.GA.Pay(150, Umeng.GA.PaySource.Friday, "移除廣告", 1, 250d);
    }

    /// <summary>
    /// Reports a 60 payment that grants 80, together with the unlimited-hearts item.
    /// </summary>
    public void InfiniteLife()
    {
        Umeng.GA.Pay(60, Umeng.GA.PaySource.Friday, "無限愛心", 1, 80d);
    }

    /// <summary>
    /// False reports the tutorial level finished and true reports it started; exactly one of the
    /// two branches runs.
    /// </summary>
    public void countTuto(bool isStart)
    {
        if (isStart == false)
        {
            Umeng.GA.FinishLevel("教學關卡");
        }
        if (isStart == true)
        {
            Umeng.GA.StartLevel("教學關卡");
        }
    }

    /// <summary>
    /// Same start-or-finish pattern as countTuto, for the normal match level.
    /// </summary>
    public void countNormal(bool isStart)
    {
        if (isStart == false)
        {
            Umeng.GA.FinishLevel("一般比賽");
        }
        if (isStart == true)
        {
            Umeng.GA.StartLevel("一般比賽");
        }
    }

    /// <summary>
    /// StartToPlay calls this with true. Something else must call it with false to close the level
    /// in Umeng.
    /// </summary>
    public void countTimeAttack(bool isStart)
    {
        if (isStart == false)
        {
            Umeng.GA.FinishLevel("限時競賽");
        }
        if (isStart == true)
        {
            Umeng.GA.StartLevel("限時競賽");
        }
    }

    /// <summary>
    /// Accepts two spellings for each currency, and both branches report the same bonus source. Any
    /// other type string reports nothing.
    /// </summary>
    public void systemBonus(double gotBonus, string gotType)
    {
        if (gotType == "Coin" || gotType == "COIN")
        {
            Umeng.GA.Bonus(gotBonus, Umeng.GA.BonusSource.玩家赠送);
        }
        if (gotType == "DIAMNOD" || gotType == "DIAMOND")
        {
            Umeng.GA.Bonus(gotBonus, Umeng.GA.BonusSource.玩家赠送);
        }
    }

    /// <summary>
    /// Sends the current LEVEL from PlayerInfo as a string, so it should be called after the level
    /// has changed.
    /// </summary>
    public void levelUp()
    {
        Umeng.GA.SetUserLevel(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL).ToString());
    }
    /// <summary>
    /// True activates the camera's object and false deactivates it. An unassigned camera is
    /// ignored.
    /// </summary>
    public void ClosePopCamera(bool show)
    {
        if (mPopWindowCamera != null)
        {
            mPopWindowCamera.gameObject.SetActive(show);
        }
    }
}
