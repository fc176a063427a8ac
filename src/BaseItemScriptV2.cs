/*
 * Runs each list item as a small state machine with five states: unlock, buy, select and selected,
 * plus the stored "NONE". Each state is an ItemActions object built on first access. The base
 * enter and leave handlers toggle GUI containers and write the state name into the saved data,
 * then an abstract hook lets subclasses extend them. OnCreate builds the saved data and picks the
 * starting state from it. Button handlers record this item as the root's selecting item and
 * forward the click to the current state. While locked, the item listens for player level changes
 * and moves to buy once the required level is reached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class BaseItemScriptV2<T_ROOT, T_SPR_NAME, T_INFO, T_SAVED_DATA> : BaseItemScript<T_ROOT, T_INFO, T_SAVED_DATA>
    where T_ROOT : BaseRootScriptV2<T_SPR_NAME, T_INFO>
    where T_INFO : BaseShopInfo
    where T_SAVED_DATA : BaseItemSavedDataV2<T_SPR_NAME, T_INFO>, new()
{
    #region Data Members
    public GameObject mUnlockGUIContainer;

    //Contain button and money like (1000 diamonds)
    public GameObject mBuyGUIContainer;

    //Indicates that item is selected
    public GameObject mSelectGUIContainer;

    public GameObject mUnlockGUI;

    private PopupUnlockItemScript mPopupScript;

    public UISprite mSprBorder;

    public UIImageButton mBtnBuy;

    public UIImageButton mBtnCandy;

    public UILabel mBuyMoneyNumber;

    public UISprite mBuyMoneyType;

    public UILabel mUnlockLabel;

    /// <summary>
    /// The state whose handlers currently receive clicks; null until OnCreate picks the first
    /// state.
    /// </summary>
    protected ItemActions mCurrState;

    private ItemActions mUnlockState;

    private ItemActions mBuyState;

    private ItemActions mSelectState;

    private ItemActions mSelectedState;

    /// <summary>
    /// Cached so that the same delegate instance is both added to and removed from the player's
    /// LEVEL actions.
    /// </summary>
    private Action mUnlockLevelCallback;

    /// <summary>
    /// Set only while the unlock state is active; it removes the level listener and is run on
    /// leaving that state or on destroy.
    /// </summary>
    private Action mOnItemDestroyedCallback;

    private static Dictionary<string, int> sUnlockItemDic;

    private static Action sCommonLevelUnlockCallback;
    #endregion

    #region Initialization and Destruction
    /// <summary>Fot BaseRootScriptV2.OnCreateItem</summary>
    public void OnCreate(int itemIndex, T_SPR_NAME sprName, T_INFO itemInfo)
    {
        mItemIndex = itemIndex;
        mSavedData = new T_SAVED_DATA();
        mSavedData.OnCreateV2(GetType().Name, itemIndex, sprName, itemInfo);

        // Saved data must exist before OnMoreInitItem, because subclass hooks read mSavedData;
        // OnRefreshItemGUI then enters the state stored in it.
        OnMoreInitItem(sprName);
        OnRefreshItemGUI();
    }

    /// <summary>Fot BaseRootScriptV2.ReloadItems</summary>
    public static T_SAVED_DATA ReLoadItemSavedData(Type itemType, int itemIndex, T_SPR_NAME sprName, T_INFO itemInfo)
    {
        T_SAVED_DATA result = new T_SAVED_DATA();
        result.OnCreateV2(itemType.Name, itemIndex, sprName, itemInfo);

        // Only NONE and UNLOCK are recomputed from the current level; for example, characterLevel
        // 5 at player level 3 gives UNLOCK and at level 5 gives BUY. BUY, SELECT and SELECTED are
        // kept as stored.
        if (result.State == "NONE" || result.State == "UNLOCK")
        {
            if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL) < result.ItemInfo.characterLevel)
            {
                result.State = "UNLOCK";
            }
            else
            {
                result.State = "BUY";
            }
        }

        return result;
    }

    protected bool IsUnLockState()
    {
       
        // Strictly less than, so a player exactly at characterLevel counts as unlocked.
        return PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL) < mSavedData.ItemInfo.characterLevel;
    }

    protected bool CanAffordItem()
    {
        // Uses the item info's currency and price directly, not the GetCurrencyType and GetPrice
        // overrides of subclasses.
        PlayerInfo.InfoType type =
            mSavedData.ItemInfo.GetCurrency().Equals("coin") ? PlayerInfo.InfoType.COIN : PlayerInfo.InfoType.DIAMOND;

        // A price equal to the balance counts as affordable.
        return PlayerInfo.INSTANCE.GetInfo(type) >= mSavedData.ItemInfo.GetPrice();
    }
    #endregion

    #region Event Callbacks
    private void OnItemChanged()
    {
        // Touching the already selecting item changes nothing; otherwise the previous item's state
        // is told first, then this object becomes the selecting item.
        if (GetRootScript().SelectingItem != gameObject)
        {
            if (GetRootScript().SelectingItem != null)
            {
                // Assumes the selecting object carries this same closed generic component; a
                // different item type would make GetComponent return null.
                ItemActions itemSate = GetRootScript().SelectingItem.GetComponent<BaseItemScriptV2<T_ROOT, T_SPR_NAME, T_INFO, T_SAVED_DATA>>().mCurrState;
                if(itemSate != null && itemSate.OnItemChanged != null)
                {
                    itemSate.OnItemChanged();
                }
            }
            GetRootScript().SelectingItem = gameObject; 
        }
    }



    private void OnBtnBuyClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        // Selection is updated before the state's handler runs, so a handler that changes state
        // sees this item as the root's selecting item.
        OnItemChanged();
        if (mCurrState != null && mCurrState.OnBtnBuyClicked != null)
        {
            mCurrState.OnBtnBuyClicked();
        }
    }

    private void OnBtnCandyClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        OnItemChanged();
        if (mCurrState != null && mCurrState.OnImageClicked != null)
        {
            mCurrState.OnImageClicked();
        }
        // The two image handlers differ only here: this one hides the popup's candy-unlocked
        // button and the next one shows it.
        PopupUnlockItemScript.MPopupUnlockItemScript.CandyUnlockedBtn.gameObject.SetActive(false);
    }
    private void OnBtnCandyItemUnlockClicked()
    {
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
        OnItemChanged();
        if (mCurrState != null && mCurrState.OnImageClicked != null)
        {
            mCurrState.OnImageClicked();
        }
        PopupUnlockItemScript.MPopupUnlockItemScript.CandyUnlockedBtn.gameObject.SetActive(true);
    }
    #endregion

    #region State Functions
    protected void ChangeState(ItemActions newState)
    {
        // A null state or the current state is ignored, so entry handlers never run twice in a
        // row. The old state's leave handler always runs before the new state's enter handler, for
        // example unlock leaving removes its level listener before buy shows its GUI.
        if (newState != null && mCurrState != newState)
        {
            if (mCurrState != null && mCurrState.OnLeaveState != null)
            {
                mCurrState.OnLeaveState();
            }
            mCurrState = newState;
            if (newState.OnEnterState != null)
            {
                newState.OnEnterState();
            }
        }
    }

    private void OnRefreshItemGUI()
    {
        // A state string not listed here leaves the current state unchanged.
        switch (mSavedData.State)
        {
            case "BUY":
                ChangeState(BuyState);
                break;
            case "SELECT":
                ChangeState(SelectState);
                break;
            case "SELECTED":
                ChangeState(SelectedState);
                break;
            case "UNLOCK":
            case "NONE":
                // NONE and UNLOCK are resolved against the live player level rather than trusted
                // as stored.
                if (IsUnLockState())
                {
                    ChangeState(UnlockState);
                }
                else
                {
                    ChangeState(BuyState);
                }
                break;
        }
    }
    #endregion

    #region State Functions
    /* 改變按鈕貼圖的狀態
    Used to change button image*/
    protected void ChangeBtnBuyState(string nomalStateName,string pressedStateName)
    {
        ChangeButtonState(mBtnBuy, nomalStateName, pressedStateName);
    }
    /* 改變指定按鈕的貼圖狀態*/
    protected void ChangeButtonState(UIImageButton button, string nomalStateName, string pressedStateName)
    {
        // Sets the displayed sprite immediately as well, since changing only the button's sprite
        // names would not update what is currently shown.
        button.target.spriteName = nomalStateName;
        button.normalSprite = nomalStateName;
        // Hover and pressed share one sprite, and disabled reuses the normal one.
        button.hoverSprite = pressedStateName;
        button.pressedSprite = pressedStateName;
        button.disabledSprite = nomalStateName;
    }

    //修改本地化文字
    protected void ChangeLocalizedText(UILabel label, string key)
    {
        label.text = Localization.Localize(key);
        // Storing the key on UILocalize lets the label be re-localized with the same key later;
        // the label must have a UILocalize component or this throws.
        label.GetComponent<UILocalize>().key = key;
    }
    /* 綁定 角色等級 資料更新 當角色等級提升時 觸發該CALLBACK*/
    protected Action UnlockLevelCallback
    {
        get
        {
            if (mUnlockLevelCallback == null)
            {
                mUnlockLevelCallback = () =>
                {
                   
                    // Mirrors IsUnLockState: at level 4 with characterLevel 4 the item moves to
                    // buy, which also removes this listener through the unlock state's leave
                    // handler.
                    if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL) >= mSavedData.ItemInfo.characterLevel)
                    {
                       
                        ChangeState(BuyState);
                        
                    }
                }; 
            }
            return mUnlockLevelCallback;
        }
    }

    //Include UnlockGUI
    protected ItemActions UnlockState
    {
        get
        {
            if (mUnlockState == null)
            {
                // Built once on first access; the subclass hook then extends it, and subclasses
                // add to OnEnterState with +=, so this base entry logic runs before theirs.
                mUnlockState = new ItemActions()
                {
                    OnEnterState = () =>
                    {
                        // Writing the state into the saved data on every entry is how the current
                        // state is persisted for ReLoadItemSavedData.
                        mSavedData.State = "UNLOCK"; 
                        /* 綁定狀態 改變貼圖*/
                        ChangeBtnBuyState("prima-green-button", "prima-green-button-pressed");
                      

                        mUnlockGUIContainer.SetActive(true);

                        // While the candy shop is open, the separate mUnlockGUI is shown instead
                        // of the container.
                        if (CandiesTabScript.CandyShopOpen)
                        {
                            mUnlockGUIContainer.SetActive(false);
                            mUnlockGUI.SetActive(true);
                        }
                        else
                        {
                            mUnlockGUIContainer.SetActive(true);
                        }
                        /* 被RESET後，取消 綁定 UnlockLevelCallback*/
                        mOnItemDestroyedCallback = () =>
                        {
                            // Removes only this item's LEVEL UI action; other items waiting on a
                            // level keep theirs.
                            PlayerInfo.INSTANCE.RemoveUIAction(PlayerInfo.InfoType.LEVEL, UnlockLevelCallback);
                        };
              
                        /* 綁定 JSON讀取到的級別 (ex:玩家要LV3才可以解鎖該糖果)*/
                        PlayerInfo.INSTANCE.AddUIAction(PlayerInfo.InfoType.LEVEL, UnlockLevelCallback);


                    },

                    OnLeaveState = () =>
                    {
                        // mUnlockGUI may be unassigned and is null-checked; the container is
                        // always expected to be set.
                        mUnlockGUIContainer.SetActive(false);
                        if (mUnlockGUI != null)
                        {
                            mUnlockGUI.SetActive(false);
                        }
                        mOnItemDestroyedCallback();
                        // Cleared after running so that OnDestroy does not remove the listener a
                        // second time.
                        mOnItemDestroyedCallback = null;
                    }

                };

                //Items specialized Unlock action management
                InitMoreUnlockState(mUnlockState);
            }

            return mUnlockState;
        }
    }


    //Include BuyGUI
    protected ItemActions BuyState
    {
        get
        {
            if (mBuyState == null)
            {
                // Like the other states, created once and then extended by InitMoreBuyState.
                mBuyState = new ItemActions()
                {
                    OnEnterState = () =>
                    {
                        mSavedData.State = "BUY";
                        mBuyGUIContainer.SetActive(true);
                    },

                    OnLeaveState = () =>
                    {
                        mBuyGUIContainer.SetActive(false);
                    }
                };


                //Items specialized buy action management
                InitMoreBuyState(mBuyState);
            }

            return mBuyState;
        }
    }

    //Just Select GUI
    protected ItemActions SelectState
    {
        get
        {
            if (mSelectState == null)
            {
                // Created once and then extended by InitMoreSelectState.
                mSelectState = new ItemActions()
                {
                    OnEnterState = () =>
                    {
                        mSavedData.State = "SELECT";
                        // Hides the selection border, which only the selected state shows.
                        ChangeBtnBuyState("prima-select-button", "prima-select-button-pressed");
                        if (mSprBorder != null)
                        {
                            mSprBorder.gameObject.SetActive(false);
                        }
                        mSelectGUIContainer.SetActive(true);
                    },

                    OnLeaveState = () =>
                    {
                        mSelectGUIContainer.SetActive(false);
                    }

                };

                //Items specialized select action management
                InitMoreSelectState(mSelectState);
            }

            return mSelectState;
        }
    }

    //Just Select GUI
    protected ItemActions SelectedState
    {
        get
        {
            if (mSelectedState == null)
            {
                mSelectedState = new ItemActions()
                {
                    OnEnterState = () =>
                    {
                        // Entering Selected directly also updates the root's selecting item, not
                        // only clicks through OnItemChanged.
                        GetRootScript().SelectingItem = gameObject;

                        print("Now select is " + gameObject.name);
                        // The selected object's name is saved in PlayerPrefs under
                        // "CandyMeleonNowSelect" on each entry.
                        PlayerPrefs.SetString("CandyMeleonNowSelect", gameObject.name);
                        

                        mSavedData.State = "SELECTED";
                        // Normal and pressed both use the pressed sprite, so the button looks held
                        // down while selected.
                        ChangeBtnBuyState("prima-select-button-pressed", "prima-select-button-pressed");
                        if (mSprBorder != null)
                        {
                            mSprBorder.gameObject.SetActive(true);
                        }
                        mSelectGUIContainer.SetActive(true);
                    },

                    OnLeaveState = () =>
                    {
                        mSelectGUIContainer.SetActive(false);

                        if (mSprBorder != null)
                        {
                            mSprBorder.gameObject.SetActive(false);
                        }
                    }

                };

                //Items specialized Selected action management
                InitMoreSelectedState(mSelectedState);
            }

            return mSelectedState;
        }
    }
    #endregion

    protected PopupUnlockItemScript GetPopupScript()
    {
        if (mPopupScript == null)
        {
            // Found through the root's global info holder on first use and cached afterwards.
            mPopupScript = GetRootScript().GetGlobalInfoHolderScript().PopupUnlock.GetComponent<PopupUnlockItemScript>();
        }
        return mPopupScript;
    }

    protected virtual void OnDestroy()
    {
        // Destroying an item while it is locked still removes its level listener; subclasses
        // overriding this should call the base version.
        if (mOnItemDestroyedCallback != null)
        {
            mOnItemDestroyedCallback();
            mOnItemDestroyedCallback = null;
        }
    }

    /// <summary>
    /// Called once from OnCreate, after the saved data is built and before the first state is
    /// entered.
    /// </summary>
    protected abstract void OnMoreInitItem(T_SPR_NAME sprName);
    /// <summary>
    /// The four state hooks run only once, when each state object is first built.
    /// </summary>
    protected abstract void InitMoreUnlockState(ItemActions unlockState);
    protected abstract void InitMoreBuyState(ItemActions buyState);
    protected abstract void InitMoreSelectState(ItemActions selectState);
    protected abstract void InitMoreSelectedState(ItemActions selectedState);
}
