/*
 * Fills a scrollable table with one item per FBUserInfo, putting rank icons on the first three,
 * and moves the panel between not-logged-in, loading and logged-in GUIState objects through
 * ChangeState. Table refreshes are deferred: InvokeCallbackAndRefreshListView hooks optional
 * onReposition handlers and sets QueueListViewToRefresh, and Update later raises
 * OnBeforeRefreshingListView and calls Reposition. Start subscribes to the social container's tab
 * events, and leaving the tab is forwarded to the current state's OnLeaveTab.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using System;

public class FBFriendRootScript : BaseRootScriptV1<FBUserInfo>
{
	/// <summary>
	/// Item objects are named this prefix plus their list index, so index 3 becomes
	/// Social_C_FBFriendItem3.
	/// </summary>
	private const string ITEM_PREFAB_NAME = "Social_C_FBFriendItem";
	private const string RANKING_PREFAB_NAME = "RankingIcon";
	/// <summary>
	/// A rank sprite name is this prefix plus the 1-based rank, so index 0 uses prima-number1.
	/// </summary>
	private const string RANKING_SPRITE_PREFIX_NAME = "prima-number";

	public GameObject SocialContainerObj;
	public GameObject LoginUIObj;
	public GameObject LoadingFriendTextObj;

	public UIImageButton BtnFreeGiftImage;
	public UIImageButton BtnCollectGift;
	private bool mIsFreeGiftCollected = false;
	private bool mIsLoadingFriends = false;

	public UIImageButton BtnInviteFriend;
	public UIImageButton BtnSendTweet;
	public GameObject InvitingFriendBonusObj;
	public GameObject SendingTweetBonusObject;

	/// <summary>
	/// Update consumes this once per frame, so several refresh requests in one frame cause a single
	/// Reposition.
	/// </summary>
	public bool QueueListViewToRefresh = false;
	public event Action OnBeforeRefreshingListView;
	public event Action OnAfterRefreshingListView;

	/// <summary>
	/// The item prefab resolves to TouramentPrefab/Social_C_FBFriendItem, because the base path has
	/// no trailing slash, and it is loaded on first use.
	/// </summary>
	private PrefabLoader mPrefabLoader = new PrefabLoader ("TouramentPrefab", ITEM_PREFAB_NAME);
	private bool mIsAfterRefreshingListViewCallbackCreated = false;

	/// <summary>
	/// Null until the first ChangeState; the three states below are built lazily by their getters
	/// and then reused, so ChangeState's reference check can spot a repeated state.
	/// </summary>
	private GUIState mCurrGUIState = null;
	private GUIState mNotLoginFBState = null;
	private GUIState mLoadingFriendState = null;
	private GUIState mLoggedInFBState = null;

	// Use this for initialization
	void Start ()
	{
		SocialContainerScript socialScript = SocialContainerObj.GetComponent<SocialContainerScript> ();
		socialScript.OnEnterSocialEvent += this.OnEnterSocialTab;
		socialScript.OnLeaveSocialEvent += this.OnLeaveSocialTab;

		// A stored value of 1 disables the tweet button and its bonus marker, and likewise hides
		// the invite bonus marker below.
		if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.TWITTER_STATE) == 1)
		{
			EnableSendTweetFeature (false);
		}
		if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.INVITE_FRIEND_STATE) == 1)
		{
			InvitingFriendBonusObj.SetActive (false);
		}
	}

	private void OnEnterSocialTab ()
	{
	}

	private void OnLeaveSocialTab ()
	{
		// Of the three states built here only the loading state sets OnLeaveTab, so leaving the
		// tab hides the loading text while that state is current and does nothing otherwise.
		if (mCurrGUIState != null && mCurrGUIState.OnLeaveTab != null)
		{
			mCurrGUIState.OnLeaveTab ();
		}
	}

	private void OnBtnLoginFBClicked ()
	{
		print("FB call");
		FacebookAPI.Instance.DoInit ();
        }
        
        /// <summary>
        /// As an UpdateEvent.OnUpdateEvent handler it checks on each call; once FB.IsInitialized is
        /// true it unsubscribes itself first, so LoginEnter is requested a single time.
        /// </summary>
        void AnaliscIsFBInit(GameObject e)
        {
            if (FB.IsInitialized) {
                    UpdateEvent.OnUpdateEvent -= AnaliscIsFBInit;
                    FacebookAPI.Instance.LoginEnter();
            }
        }

	private void OnReceiveFreeGifts ()
	{
		if (!mIsFreeGiftCollected)
		{
			this.BtnFreeGiftImage.isEnabled = false;
			this.BtnCollectGift.isEnabled = false;
			mIsFreeGiftCollected = true;
		}
	}

	private void EnableLoadingFriendsGUI (bool isLoadingFriendsGUIEnabled)
	{
		this.gameObject.SetActive (!isLoadingFriendsGUIEnabled);
		this.LoginUIObj.SetActive (!isLoadingFriendsGUIEnabled);
		this.LoadingFriendTextObj.SetActive (isLoadingFriendsGUIEnabled);
	}
	public void AnimationInvite(){
		this.GetGlobalInfoHolderScript().MakeFlyingEffectAndChangeInfoForItemOfListView(FlyingAnimationType.DIAMOND,FlyingDirection.FORWARD,2,this.BtnInviteFriend.gameObject,null);
		}
	private void OnInviteFriends ()
	{
		AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.hitCandyAudio_candy_success);
		if(FB.IsLoggedIn){
			FacebookAPI.Instance.InviteFriends ("Come and play Candy Meleon");
			InvitingFriendBonusObj.SetActive (false);
			Debug.Log("call +5 diamond (only one time)");
		}else{
			OnBtnLoginFBClicked();
		}
	}

	private void OnSendTweet ()
	{
		Debug.Log ("OnSendTweet");
		AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.buttonAudio_pop1_2);
		// Captured by the lambda below: every success disables the tweet feature, but the coin
		// effect runs only when count reaches 1.
		int count = 0;
		Action onSucessCallback = () =>
		{
			count++;
			Debug.Log ("OnSendTweet >> onSucessCallback");
			EnableSendTweetFeature (false);
			if(count == 1){
				this.GetGlobalInfoHolderScript().MakeFlyingEffectAndChangeInfoForItemOfListView(FlyingAnimationType.COIN,FlyingDirection.FORWARD,100,this.BtnSendTweet.gameObject,null);
			}
		};
	}

	private void EnableSendTweetFeature (bool isEnabled)
	{
		this.SendingTweetBonusObject.SetActive (isEnabled);
		this.BtnSendTweet.isEnabled = isEnabled;
	}

	private void EnableInviteFriendAndTwitter (bool isEnabled)
	{
		this.BtnInviteFriend.isEnabled = isEnabled;
		
		// A stored value of 1 keeps the tweet button and its marker off even when isEnabled is
		// true; the invite button always follows isEnabled.
		if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.TWITTER_STATE) == 1)
		{
			this.SendingTweetBonusObject.SetActive (false);
			this.BtnSendTweet.isEnabled = false;
		}
		else
		{
			BtnSendTweet.isEnabled = isEnabled;
		}
	}

	public void AddItem (FBUserInfo fbUserInfo, int index, bool isAutoRefreshListView = true, InitRankingObjCallback initItemCallback = null)
	{
		Debug.Log ("Add item on FB List with info name " + fbUserInfo.UserName + " and id " + fbUserInfo.Id);
		// Drag cameras are wired inside PrefabLoader, so the new item and each of its buttons can
		// scroll the list.
		GameObject newItemObj = mPrefabLoader.InstantiateNewItemObject (ITEM_PREFAB_NAME + index, this.gameObject, this.GetGlobalInfoHolderScript ());
		GameObject newRankingObj = null;

		// The callback builds a rank icon under the new item; without a callback, null is passed
		// on to OnCreateAndDownloadAvatar.
		if (initItemCallback != null)
		{
			newRankingObj = initItemCallback (newItemObj);
		}
		newItemObj.GetComponent<FBFriendItemScript> ().OnCreateAndDownloadAvatar (index, fbUserInfo, newRankingObj);

		if (isAutoRefreshListView)
		{
			InvokeCallbackAndRefreshListView (true);
		}
	}

	public delegate GameObject InitRankingObjCallback (GameObject newItemObject);

	public void AddItemAndRanking (GameObject rankingPrefabData, int index, FBUserInfo fbUserInfo)
	{
		InitRankingObjCallback initRankingObjCallback = (newItemObj) =>
		{
			GameObject newRankingObj = mPrefabLoader.InstantiateGameObject (rankingPrefabData, RANKING_PREFAB_NAME, newItemObj);
			
			newRankingObj.GetComponent<UISprite> ().spriteName = RANKING_SPRITE_PREFIX_NAME + (index + 1);
			return newRankingObj;
		};

		AddItem (fbUserInfo, index, false, initRankingObjCallback);
	}

	public void AddItems (List<FBUserInfo> fbUserInfos)
	{
		if (fbUserInfos != null && fbUserInfos.Count > 0)
		{
			GameObject rankingPrefabData = mPrefabLoader.LoadPrefabData (RANKING_PREFAB_NAME);

			// Caps ranked entries at three: with 5 friends this is 2, so indices 0 to 2 get icons
			// and 3 to 4 do not; with 2 friends it is 1 and the second loop is skipped.
			int topRankingIndex = Mathf.Min (fbUserInfos.Count - 1, 2);

			for (int i = 0; i <= topRankingIndex; i++)
			{
				this.AddItemAndRanking (rankingPrefabData, i, fbUserInfos [i]);
			}

			for (int i = topRankingIndex + 1; i < fbUserInfos.Count; i++)
			{
				this.AddItem (fbUserInfos [i], i, false);
			}
		}

		this.InvokeCallbackAndRefreshListView (true);
	}

	private void InvokeCallbackAndRefreshListView (bool isCameraPosRefreshed = false)
	{
		if (isCameraPosRefreshed)
		{
			UITable.OnReposition onRepositionCallback = null;

			// Declared before assignment so the lambda can refer to itself and unsubscribe, which
			// makes the camera reset happen for the next reposition only.
			onRepositionCallback = () =>
			{
				this.GetTable ().onReposition -= onRepositionCallback;

				SpringPosition cameraAnimationScript = this.GetGlobalInfoHolderScript ().ListViewCamera.GetComponent<SpringPosition> ();
				if (cameraAnimationScript != null)
				{
					cameraAnimationScript.enabled = false;
				}

				this.GetGlobalInfoHolderScript ().ResetListViewCameraPos ();
			};

			this.GetTable ().onReposition += onRepositionCallback;
		}

		// The event is checked only when attaching; once attached, the forwarder raises
		// OnAfterRefreshingListView on every later reposition.
		if (this.OnAfterRefreshingListView != null && !mIsAfterRefreshingListViewCallbackCreated)
		{
			mIsAfterRefreshingListViewCallbackCreated = true;
			UITable.OnReposition onRepositionCallback = () =>
			{this.OnAfterRefreshingListView ();};

			this.GetTable ().onReposition += onRepositionCallback;
		}

		QueueListViewToRefresh = true;
	}

	void Update ()
	{
		if (QueueListViewToRefresh)
		{
			// Clearing the flag before the callbacks lets OnBeforeRefreshingListView queue another
			// refresh for the next frame without losing it.
			QueueListViewToRefresh = false;

			if (this.OnBeforeRefreshingListView != null)
			{
				this.OnBeforeRefreshingListView ();
			}

			this.GetTable ().Reposition ();
		}
	}

	private void LoadFriendsInGame ()
	{
		// Success adds the friend items and failure adds none; both clear the loading flag and
		// move to the logged-in state, which queues a refresh.
		Action<List<FBUserInfo>> succeedCallback = (List<FBUserInfo> fbUserInfos) =>
		{
			mIsLoadingFriends = false;
			this.AddItems (fbUserInfos);
			this.ChangeState (this.GetLoggedInFBState ());
		};

		Action failCallback = () =>
		{
			mIsLoadingFriends = false;
			this.ChangeState (this.GetLoggedInFBState ());
		};
	}

	private GUIState GetNotLoginFBState ()
	{
		if (mNotLoginFBState == null)
		{
			// Toggles every UIDragCamera on the table's children, so the list cannot be scrolled
			// while the login UI is up.
			Action<bool> enableListViewScrollable = (isListViewScrollable) =>
			{
				foreach (Transform itemTransform in this.GetTable().children)
				{
					UIDragCamera dragCamera = itemTransform.GetComponent<UIDragCamera> ();
					if (dragCamera != null)
					{
						dragCamera.enabled = isListViewScrollable;
					}
				}
			};

			mNotLoginFBState = new GUIState ();
			mNotLoginFBState.OnEnterState = () =>
			{
				this.LoginUIObj.SetActive (true);
				this.EnableInviteFriendAndTwitter (false);
				enableListViewScrollable (false);
				this.QueueListViewToRefresh = true;
			};
			mNotLoginFBState.OnLeaveState = () =>
			{enableListViewScrollable (true);};

			mNotLoginFBState.OnBtnLoginClicked = () =>
			{
				Action succeedCallback = () =>
				{this.ChangeState (this.GetLoadingFriendState ());};
				Action<P31Error> failCallback = (P31Error error) =>
				{this.ChangeState (this.GetNotLoginFBState ());};
			};
		}
		return mNotLoginFBState;
	}

	private GUIState GetLoadingFriendState ()
	{
		if (this.mLoadingFriendState == null)
		{
			this.mLoadingFriendState = new GUIState ();
			this.mLoadingFriendState.OnEnterState = () =>
			{
				this.gameObject.SetActive (false);
				this.LoadingFriendTextObj.SetActive (true);
				this.LoadFriendsInGame ();
			};
			this.mLoadingFriendState.OnLeaveState = () =>
			{
				this.gameObject.SetActive (true);
				this.LoadingFriendTextObj.SetActive (false);
			};

			this.mLoadingFriendState.OnEnterTab = () =>
			{
				if (mIsLoadingFriends)
				{
					this.LoadingFriendTextObj.SetActive (true);
				}
			};

			this.mLoadingFriendState.OnLeaveTab = () =>
			{
				this.LoadingFriendTextObj.SetActive (false);
			};
		}

		return this.mLoadingFriendState;
	}

	private GUIState GetLoggedInFBState ()
	{
		if (this.mLoggedInFBState == null)
		{
			this.mLoggedInFBState = new GUIState ();
			this.mLoggedInFBState.OnEnterState = () =>
			{
				this.LoginUIObj.SetActive (false);
				this.gameObject.SetActive (true);
				this.EnableInviteFriendAndTwitter (true);
				this.InvokeCallbackAndRefreshListView (true);
			};
		}

		return this.mLoggedInFBState;
	}

	/// <summary>
	/// Null and the current state are ignored. The old leave callback runs before mCurrGUIState is
	/// reassigned; from loading to logged-in, the loading leave shows the list and hides the text,
	/// then the logged-in enter hides the login UI.
	/// </summary>
	protected void ChangeState (GUIState newState)
	{
		if (newState != null)
		{
			if (this.mCurrGUIState != newState)
			{
				if (mCurrGUIState != null && mCurrGUIState.OnLeaveState != null)
				{
					mCurrGUIState.OnLeaveState ();
				}

				this.mCurrGUIState = newState;

				if (newState.OnEnterState != null)
				{
					newState.OnEnterState ();
				}
			}
		}
	}

	public class GUIState
	{
		public Action OnEnterState;
		public Action OnLeaveState;

		public Action OnEnterTab;
		public Action OnLeaveTab;

		public Action OnBtnLoginClicked;
	}
}
