/*
 * Shows one friend row in a ranking list with name, score and avatar, plus a heart-sending timer
 * on every row except the player's own. Callbacks registered at creation toggle parts of the row
 * before and after the root refreshes its list view. The timer is created lazily and receives
 * Unity lifecycle events. Its mode events switch between the available GUI and the countdown GUI.
 */
using System;

using UnityEngine;


public class FBFriendItemScript
    : BaseItemScriptV1<FBFriendRootScript, FBUserInfo, FBItemSavedData>
{
    private const string NOT_SENDED_HEART_SPRITE = "prima-sendheart-icon";
    private const string SENDED_HEART_SPRITE = "prima-sendheart-complete-icon";
    
    public UILabel UserName;
    public UILabel FbUserScore;
    
	public UITexture Avatar;
	
	private System.Action OnBeforeRefreshingListViewCallback;
	private System.Action OnAfterRefreshingListViewCallback;
	
	//Variables for CountDownTimer
    private CountDownTimer mTimer;

    #region Variables
    
	//OBJECTS
    
	public GameObject Timer_AvailabelMode;
    public GameObject Timer_CountDownMode;
    public UIImageButton Timer_BtnSendHeart;
    public UISprite Timer_HeartIcon;
    public UILabel Timer_TimeLabel;

    #endregion
    

    #region Functions
        
    /// <summary>
    /// The player's own row shows the send GUI during a refresh and hides it afterwards, while
    /// other rows enable it at once. A given ranking object is hidden during the refresh and shown
    /// after. Root events are subscribed only when at least one callback was added.
    /// </summary>
    public void OnCreateAndDownloadAvatar(int itemIndex, FBUserInfo itemInfo, GameObject rankingObj)
	{
		OnCreate(itemIndex, itemInfo);
		
		UserName.text = itemInfo.UserName;
        FbUserScore.text = itemInfo.Score.ToString();
        
		if (isItemOfPlayer())
		{
			OnBeforeRefreshingListViewCallback += ()=>
			{
				EnableFriendGUI(true);	
			};
			
			OnAfterRefreshingListViewCallback += ()=>
			{
				EnableFriendGUI(false);	
			};
		}
		else
		{
			EnableFriendGUI(true);
		}
		
		if (rankingObj != null)
		{
			OnBeforeRefreshingListViewCallback += ()=>
			{
				rankingObj.SetActive(false);	
			};
			
			OnAfterRefreshingListViewCallback += ()=>
			{
				rankingObj.SetActive(true);	
			};
		}
		
        if (OnBeforeRefreshingListViewCallback != null)
        {
            GetRootScript().OnBeforeRefreshingListView += OnBeforeRefreshingListViewCallback;
        }
        
        if (OnAfterRefreshingListViewCallback != null)
        {
            GetRootScript().OnAfterRefreshingListView += OnAfterRefreshingListViewCallback;
        }
			
		DownloadAvatar();
	}
	
	private void EnableFriendGUI(bool isEnabled)
	{
		Timer_CountDownMode.SetActive(isEnabled);
		Timer_BtnSendHeart.gameObject.SetActive(isEnabled);
	}
	
    private void DownloadAvatar()
    {
    }
    
    private void OnAvatarDownloaded(Texture2D avatarTexture)
    {
        Avatar.mainTexture = avatarTexture;	
    }
	
    /// <summary>
    /// Countdown mode hides the available GUI and disables the send button's collider, so the
    /// button cannot be clicked until the countdown ends.
    /// </summary>
    private void EnableCountDownGUI(bool isCountDownGUIEnabled)
    {
        Timer_AvailabelMode.SetActive(!isCountDownGUIEnabled);
        Timer_CountDownMode.SetActive(isCountDownGUIEnabled);
        Timer_BtnSendHeart.GetComponent<BoxCollider>().enabled = !isCountDownGUIEnabled;
    }
	
	private bool isItemOfPlayer()
	{
		return mSavedData.ItemInfo.Id == PlayerInfo.INSTANCE.FacebookID;
	}
	
	private void OnBtnSendHeartClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
    }
	
    #endregion
	
	
	#region Override functions

    public CountDownTimer TIMER
    {
        get
        {
            if (mTimer == null)
            {
                mTimer = new CountDownTimer();
                
                // The key joins the player's ID with the friend's ID, so each friend gets a
                // separate timer.
                mTimer.ConstructBaseInfo("HeartSender_of_" + PlayerInfo.INSTANCE.FacebookID + "_for_" + mSavedData.ItemInfo.Id, 2, 60);

				mTimer.OnEnterFreeMode += ()=>
				{
					EnableCountDownGUI(false);
				};
				
				mTimer.OnEnterCountDownMode += ()=>
				{
					EnableCountDownGUI(true);
				};				
				
				mTimer.OnCountingTimeDown += ()=>
				{
		            // Shows hours and minutes, e.g. "1h 5m".
		            Timer_TimeLabel.text = mTimer.HOUR + "h " + mTimer.MINUTE + "m";					
				};		
				
				mTimer.OnStoppingCountingTime += ()=>
				{
					EnableCountDownGUI(false);
				};
		            
            }
            
            
            return mTimer;
        }
    }




    void Start()
    {
		if (!isItemOfPlayer())
		{
			TIMER.Start();
		}
    }

    void OnEnable()
    {
        // OnEnable can run before any timer exists, so it is forwarded only once TIMER has created
        // one.
        if (mTimer != null && !isItemOfPlayer())
        {
            mTimer.OnEnable();
        }
    }
	
    void LateUpdate()
    {
		if (!isItemOfPlayer())
		{
	        TIMER.LateUpdate();
		}
    }

    void OnDisable()
    {
        // mSavedData is checked first because isItemOfPlayer reads it, and TIMER creates a timer
        // if none exists yet.
        if (mSavedData != null && !isItemOfPlayer())
        {
            TIMER.OnDisable();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
		if (!isItemOfPlayer())
		{
	        TIMER.OnApplicationPause(pauseStatus);
		}
    }

    void OnApplicationQuit()
    {
		if (!isItemOfPlayer())
		{
	        TIMER.OnApplicationQuit();
		}
    }

    void OnDestroy()
    {
		if (!isItemOfPlayer())
		{
	        TIMER.OnDestroy();
		}
    }
	
	#endregion
}
