/*
 * Holds the scene's UI references, cameras and popups, and handles the top-bar buttons. On Start
 * it sets the menu music, passes the popup camera to the shared mScript instance, records the list
 * camera's starting position and enters the social container. SwitchToMode moves between
 * containers by calling OnLeaveMode on the current container's ControllerScript and OnEnterMode on
 * the new one. The back and play buttons run whatever actions other code has stored in
 * mBtnBackAction and mBtnPlayAction.
 */
using System;
using UnityEngine;
using Prime31;

public class GlobalInfoHolderScript : MonoBehaviour
{
    #region Data Members
    //Camera
    public Camera GuiCamera;
    public Camera ListViewCamera;
    public Camera PopWindowCamera;

    public GameObject SocialContainer;
    public GameObject SocialItems;

    public GameObject TabContainer;
    public GameObject ChameleonTabContainer;


    public GameObject ExchangeContainer;
    public GameObject CloseExchangeContainerBtn;
    public UISprite InboxNumber;

    public UILabel InboxLabel;

    public UILabel BtnPlayLabel;

    public UILabel ExchangeLabel;

    public UILabel InputExchangeCodeLabel;


    //CahmeleonPlaceRootObject should only be a child of MainRootObject
    public GameObject ChameleonRootObject;

    public GameObject PlaceRootObject;

    public GameObject PopupGameCenter;

    public GameObject PopupUnlock;

    public GameObject PopupLoginFB;


    public GameObject PopupConfirmForRestoreIAB;

    public GameObject SavedTabObject;

    /// <summary>
    /// The container whose ControllerScript last received OnEnterMode; null until Start runs.
    /// </summary>
    private GameObject mCurrentTabObject;

    public GameObject BtnBack;

    public GameObject BtnPlay;

    public Action mBtnBackAction;

    public Action mBtnPlayAction;

    public GameObject FreeDiamondSprite;

    public UILabel description1;

    public UILabel description2;

    private Vector3 mViewCameraRawPos;

    private UIDraggableCamera mDraggableCameraScript;

    private volatile bool mIsModeSwitching = false;
    #endregion

    #region Intialization and Destruction
    /// <summary>
    /// Captured once in Start, before any dragging, so it holds the list camera's starting
    /// position.
    /// </summary>
    public Vector3 ViewCameraRawPos
    {
        get { return mViewCameraRawPos; }
    }

    public UIDraggableCamera GetDraggableCameraScript()
    {
        if (mDraggableCameraScript == null)
        {
            // Looked up on the list view camera on first use and cached afterwards.
            mDraggableCameraScript = ListViewCamera.GetComponent<UIDraggableCamera>();
        }
        return mDraggableCameraScript;
    }
    // Use this for initialization
    void Start()
    {
        AudioManager.Instance.audioSourceBG.clip = AudioManager.Instance.menuAudio_ambient1;
        AudioManager.Instance.SetPlayAudio();
 

        // The shared mScript instance may not exist, so each use in Start is guarded.
        if (mScript.Instance != null)
        {
            mScript.Instance.mPopWindowCamera = PopWindowCamera;
        }

        mViewCameraRawPos = ListViewCamera.transform.localPosition;
        // The social container is the mode shown first.
        SwitchToMode(SocialContainer);

        if (mScript.Instance != null)
        {
            // When the refresh flag is set, the stored play action runs once and the flag is
            // cleared so later Starts skip it.
            if (mScript.Instance.isRefreshCandyShop)
                mBtnPlayAction();
            mScript.Instance.isRefreshCandyShop = false;
        }
    }
    #endregion

    #region Save State Functions
    public void SwitchToMode(GameObject modeContainer)
    {
        // A call made while a switch is already in progress is ignored, as are null and the
        // current container.
        if (mIsModeSwitching)
            return;
        if(modeContainer != null && mCurrentTabObject != modeContainer)
        {
            mIsModeSwitching = true;
            if(mCurrentTabObject != null)
            {
                // Every container passed in must have a ControllerScript; the old one leaves
                // before the new one enters.
                mCurrentTabObject.GetComponent<ControllerScript>().OnLeaveMode();
            }
            mCurrentTabObject = modeContainer;
            modeContainer.GetComponent<ControllerScript>().OnEnterMode();
            mIsModeSwitching = false;
        }
    }

    public void ResetListViewCameraPos()
    {
        ListViewCamera.transform.localPosition = mViewCameraRawPos;
    }

    public void RefreshInboxNumber(int count)
    {
        // For example, 3 shows the badge with "3"; 0 or a negative count hides both the badge and
        // its label.
        if (count > 0)
        {
            InboxNumber.gameObject.SetActive(true);
            InboxLabel.gameObject.SetActive(true);
            InboxLabel.text = count.ToString();
        }
        else
        {
            InboxLabel.gameObject.SetActive(false);
            InboxNumber.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Event Callbacks
    private void OnBtnGameCenterClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        // A signed-in player sees the popup; otherwise sign-in is started and the popup is not
        // opened.
        if (PlayGameServices.isSignedIn())
        {
            PopupGameCenter.SetActive(true);
        }
        else
        {
            PlayGameServices.authenticate();
        }


    }

    private void OnBtnInboxClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
    }


    private void OnExchangeBtnClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        ExchangeContainer.SetActive(true);
        // The exchange labels are handed to mScript while the panel is open; closing the panel
        // calls closeExchange.
        mScript.Instance.mExchangeLabel = ExchangeLabel;
        mScript.Instance.mInputExchangeCodeLabel = InputExchangeCodeLabel;
    }

    private void OnCloseExchangeBtnClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        ExchangeContainer.SetActive(false);
        mScript.Instance.closeExchange();
    }

    private void OnBtnBackClicked()
    {
        // The placement is requested before the sound plays and the stored back action runs.
        TaskLoader.Instance.ShowPlacement("main_menu");
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonCloseAudio_pop2_2);
        if (this.mBtnBackAction != null)
        {
            mBtnBackAction();
        }
    }

    private void OnBtnPlayClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        if (mBtnPlayAction != null)
        {
            mBtnPlayAction();
        }
    }

    private void OnBtnFreeClicked()
    {
        TaskLoader.Instance.ShowAdsToGetFreeDiamond();
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
    }

    private void OnBtnRestoreClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        print("虛寶兌換");
    }
    #endregion

    #region Public Functions
    public void MakeFlyingEffectAndChangeInfoForItemOfListView(
        FlyingAnimationType animationType, FlyingDirection direction, int value, GameObject itemOfListView, System.Action callback)
    {
        // Forwards the request to UniversalBarManager along with the list view and GUI cameras
        // held here.
        UniversalBarManager.INSTANCE.MakeFlyingEffectAndChangeInfoForItemOfListView(animationType
            , direction, value, itemOfListView, callback, ListViewCamera,GuiCamera);
    }
    #endregion
}
