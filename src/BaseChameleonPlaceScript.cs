/*
 * Gives priced shop items their per-state behaviour on top of the base state machine. Entering the
 * unlock or buy state caches a currency type and price, which GetCurrencyType and GetPrice then
 * report. Unlock uses the item info's unlock fields, while buy uses GetCurrency and GetPrice, so
 * the price shown and charged is whichever state was entered last. A buy click fills in and opens
 * the shared popup. Confirming it deducts the price, moves the item to Selected and updates
 * purchase tracking. The select states only relabel a button.
 */
using System;
using UnityEngine;

public abstract class BaseChameleonPlaceScript<T_ROOT, T_SPR_NAME, T_INFO, T_SAVED_DATA> :
    BaseItemScriptV3<T_ROOT, T_SPR_NAME, T_INFO, T_SAVED_DATA>
    where T_ROOT : BaseRootScriptV2<T_SPR_NAME, T_INFO>
    where T_INFO : BaseShopInfo
    where T_SAVED_DATA : BaseItemSavedDataV2<T_SPR_NAME, T_INFO>, new()
{
    #region Data Members
    public UISprite mUnlockMoneyType;

    public UILabel mUnlockDescriptionLabel;

    public UILabel mSelectLabel;

    /// <summary>
    /// Holds the last value written by the unlock or buy entry handler; until one of them runs it
    /// keeps its default value.
    /// </summary>
    private PlayerInfo.InfoType mCurrencyType;

    private int mPrice;
    #endregion

    #region Initialization and Destruction
    protected override void OnMoreInitItem(T_SPR_NAME sprName)
    {
        // Replaces "%i" in the label's current text with the required level, so "Unlocks at level
        // %i" with characterLevel 3 becomes "Unlocks at level 3"; the result is then passed on as
        // a localization key.
        string targetStr = mUnlockDescriptionLabel.text.Replace("%i",mSavedData.ItemInfo.characterLevel.ToString());
        ChangeLocalizedText(mUnlockDescriptionLabel, targetStr);
    }

    protected override void InitMoreUnlockState(ItemActions unlockState)
    {
        unlockState.OnEnterState += () =>
        {
            
            // Only the exact string "coin" selects COIN; any other value, including "Coin", falls
            // back to DIAMOND.
            mCurrencyType = mSavedData.ItemInfo.currencyUnlock.Equals("coin") ? PlayerInfo.InfoType.COIN : PlayerInfo.InfoType.DIAMOND;
            // int.Parse throws a FormatException if priceUnlock is not an integer string, which
            // aborts the rest of this entry handler.
            mPrice = int.Parse(mSavedData.ItemInfo.priceUnlock);
            
            RefreshBuyGUI();
            // Must follow RefreshBuyGUI, which is what sets the buy sprite that this copies.
            mUnlockMoneyType.spriteName = mBuyMoneyType.spriteName;

            //Refresh Description
            string tStr = Localization.Localize("Unlocks at level %i").Replace("%i", mSavedData.ItemInfo.characterLevel.ToString());
            ChangeLocalizedText(mUnlockDescriptionLabel, tStr);
        };
        // A locked item can still be bought from the unlock state, at the unlock price cached
        // above; an image click does the same thing as the button.
        unlockState.OnBtnBuyClicked = () => { PerformBuyAction(); };
        unlockState.OnImageClicked = unlockState.OnBtnBuyClicked;
    }

    protected override void InitMoreBuyState(ItemActions buyState)
    {
        buyState.OnEnterState += () =>
        {
            mCurrencyType = mSavedData.ItemInfo.GetCurrency().Equals("coin") ? PlayerInfo.InfoType.COIN : PlayerInfo.InfoType.DIAMOND;
            // In the buy state the price comes from GetPrice on the item info rather than from
            // priceUnlock.
            mPrice = mSavedData.ItemInfo.GetPrice();
            RefreshBuyGUI();
        };
        buyState.OnBtnBuyClicked = () => { PerformBuyAction(); };
        buyState.OnImageClicked = buyState.OnBtnBuyClicked;
    }

    protected override void InitMoreSelectState(ItemActions selectState)
    {
        selectState.OnEnterState += () =>
        {
            ChangeLocalizedText(mSelectLabel, "Select");
        };
        // Select is the owned-but-not-chosen state; clicking it moves the item straight to
        // Selected without any purchase.
        selectState.OnBtnBuyClicked = () => { ChangeState(SelectedState); };
        selectState.OnImageClicked = selectState.OnBtnBuyClicked;
    }

    protected override void InitMoreSelectedState(ItemActions selectedState)
    {
        // Selected sets no click handlers, so clicks in this state only play a sound and update
        // the root's selecting item.
        selectedState.OnEnterState += () =>
        {
            ChangeLocalizedText(mSelectLabel, "Selected");
        };
    }
    #endregion

    #region Private Functions
    protected void PerformBuyAction()
    {
        // Runs only once the popup confirms. The currency is deducted before onUnlocked, which then
        // selects the item and bumps the purchase counter by one.
        Action doBuy = () =>
        {
            Action noEnoughMoney = () =>
            {
                // The confirmation popup is closed before the in-app purchase popup opens, so both
                // are never shown at once.
                GetPopupScript().Dismiss();
                GetPopupScript().ShowIabPopup(GetCurrencyType());
            };

            Action onUnlocked = () =>
            {
                ChangeState(SelectedState);

                FlurryAgent.Instance.logEvent("Shop: Spending Money");
                FlurryAgent.Instance.onPageView();

                // Stores the currency used, as its enum name such as "COIN", on the shared mScript
                // instance before BuyMeleonCheck runs.
                mScript.Instance.theCurrenType = GetCurrencyType().ToString();
                // The purchase counter starts at 0 when the key is missing, so the first purchase
                // stores 1.
                PlayerPrefs.SetInt("isBuyMeleon", PlayerPrefs.GetInt("isBuyMeleon", 0) + 1);
                print("now the number count from bought meleon is  " + PlayerPrefs.GetInt("isBuyMeleon"));

                mScript.Instance.BuyMeleonCheck();
            };

            // Passing true makes CheckEnoughCurrencyCondition subtract the price before it calls
            // onUnlocked.
            CheckEnoughCurrencyCondition(onUnlocked, noEnoughMoney,true);
            
        };

        // Writes the price and currency sprite into the popup before it is shown, so the popup
        // shows what this item costs in its current state.
        RefreshPopupBasicInfo();
        GetPopupScript().ShowFirstPopupUnlock(doBuy);
    }

    protected override PlayerInfo.InfoType GetCurrencyType()
    {
        return mCurrencyType;
    }

    protected override int GetPrice()
    {
        return mPrice;
    }

    #endregion

    #region Public Functions
    public void MarkItemSelectState()
    {
        // ChangeState ignores a request for the state the item is already in, so these calls do
        // not rerun the entry handlers.
        ChangeState(SelectState);
    }

    public void MarkItemSelectedState()
    {
        ChangeState(SelectedState);
    }
    #endregion
}
