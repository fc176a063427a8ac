/*
 * Drives one candy shop item through its unlock, buy and select states, updating its button
 * sprite, upgrade progress bar, price label and the shared popup. Upgrades are bought through the
 * popup: the base class's currency check either applies the upgrade or opens the in-app purchase
 * popup. The item whose normal sprite is "prima-shop-item-candy-5" is handled apart in the unlock
 * and buy states. A one-time hint flag kept in PlayerPrefs shows a popup arrow while the player
 * can afford the upgrade, until the first successful purchase.
 */
using System;

using UnityEngine;


public class CandyItemScript
		: BaseItemScriptV3<CandyRootScript, ItemSpriteNames, CandyShopInfo, CandyItemSavedData>
{
	//Variables
	public GameObject mArrow;
	public UISprite mProgressBar;
	public string selectCandyNow;
	
	public UILabel mPrice;
	public int cnadyPriceCheck;
	
	private static CandyItemScript mCandyItemScript;
	
	/// <summary>
	/// Finds a CandyItemScript in the scene on first use and caches it, so it returns whichever
	/// instance FindObjectOfType found rather than a particular item.
	/// </summary>
	public static CandyItemScript MCandyItemScript {
		
		get
		{
			if (mCandyItemScript == null)
			{
				mCandyItemScript = FindObjectOfType(typeof(CandyItemScript)) as CandyItemScript;
			}
			
			return mCandyItemScript;
		}
		
	}
	
	
	#region Overriden functions
	
	/// <summary>
	/// sprName is null when the root supplied fewer sprite names than items, and the button then
	/// keeps its current sprites.
	/// </summary>
	protected override void OnMoreInitItem(ItemSpriteNames sprName)
	{
		if(sprName != null)
		{
			ChangeButtonState(mBtnCandy, sprName.NormalSpriteName, sprName.PressedSpriteName);	
			selectCandyNow = sprName.NormalSpriteName;
		}
	}
	protected override void RefreshPopupBasicInfo()
	{
		base.RefreshPopupBasicInfo();
		
		ChangeLocalizedText(GetPopupScript().CandyDescriptionLabel, mSavedData.ItemInfo.GetNextDescription());
	}
	
	
	#region Init Unlock State
	
	protected override void InitMoreUnlockState(ItemActions unlockState)
	{
		unlockState.OnEnterState += delegate()
		{
			// The localized template has its %i placeholder replaced by the unlock level, e.g.
			// level 12 with an untranslated template gives "Unlocks at level 12".
			string strFormat = Localization.Localize("Unlocks at level %i").Replace("%i", mSavedData.ItemInfo.characterLevel.ToString());
			
			ChangeLocalizedText(mUnlockLabel, strFormat);
			
			
			// The candy-5 item moves straight on to the buy state, while every other locked item
			// hides its progress bar until it leaves this state.
			if(mSavedData.SprName.NormalSpriteName == "prima-shop-item-candy-5")
			{
				ChangeState(BuyState);
			}
			else
			{
				mProgressBar.gameObject.SetActive(false);
			}
			// mCandyPrice is the root's count of items initialised so far, so the price is 50 per
			// counted item, e.g. 3 counted items give 150; cnadyPriceCheck keeps the same value
			// for the apply callback.
			mPrice.text = (50 * CandyRootScript.MCandyRootScript.mCandyPrice).ToString();
			cnadyPriceCheck = 50 * CandyRootScript.MCandyRootScript.mCandyPrice;
		};
		
		
		unlockState.OnLeaveState += delegate() 
		{
			if(mSavedData.SprName.NormalSpriteName != "prima-shop-item-candy-5")
			{
				mProgressBar.gameObject.SetActive(true);
			}
		};
		
		unlockState.OnBtnBuyClicked = delegate() 
		{
			ChangeLocalizedText(GetPopupScript().CandyTitleLabel, "Locked Candy");
			ChangeLocalizedText(GetPopupScript().CandyDescriptionLabel, mSavedData.ItemInfo.GetDescription());
			string strFormat = Localization.Localize("Unlocks at level %i").Replace("%i", mSavedData.ItemInfo.characterLevel.ToString());
			
			ChangeLocalizedText(GetPopupScript().CandyUnlockTitle, strFormat);
			
			// Applying stores the chosen sprite name and this price in PlayerPrefs and swaps the
			// buy container for the unlock GUI. Closing restores the buy container and deletes
			// both keys, so nothing stays stored after a cancel.
			System.Action onApplyButtonClicked = ()=>
			{
				
                PlayerPrefs.SetString("CandyNameGot", selectCandyNow);
                PlayerPrefs.SetInt("CnadyPriceCheck", cnadyPriceCheck);
                
				GetPopupScript().mBuyContainer.SetActive(false);
				GetPopupScript().CandyUnlockGUI.SetActive(true);
			};
			
			System.Action onCloseButtonClicked = () =>
			{
				GetPopupScript().mBuyContainer.SetActive(true);
                PlayerPrefs.DeleteKey("CandyNameGot");
                PlayerPrefs.DeleteKey("CnadyPriceCheck");
			};
			
			GetPopupScript().ShowFirstPopupUnlock(onApplyButtonClicked, onCloseButtonClicked);
		};
		
		// Clicking the item image behaves like the buy button.
		unlockState.OnImageClicked = unlockState.OnBtnBuyClicked;
	}
	#endregion
	
	#region Buy State Functions
	
	protected override void InitMoreBuyState(ItemActions buyState)
	{
		buyState.OnEnterState += delegate() 
		{
			// At level 0 or 1, candy-5 shows an empty bar and calls the base buy GUI, which skips
			// this class's bar refresh so the empty bar stays. It also saves its state as
			// "UNLOCK". Other items are raised to at least level 1 before the overridden refresh
			// sets the bar from the level.
			if(mSavedData.CurrUpgradedLevel <= 1 && mSavedData.SprName.NormalSpriteName == "prima-shop-item-candy-5")
			{
				mProgressBar.spriteName = "prima-shop-upgraded-bar-0"; 
                base.RefreshBuyGUI();
                mSavedData.State = "UNLOCK";
			}
			else
			{
				if(mSavedData.CurrUpgradedLevel == 0)
				{
					mSavedData.CurrUpgradedLevel = 1;
				}
				RefreshBuyGUI();
			}
			
		
		};
		
		buyState.OnBtnBuyClicked = delegate() 
		{
			ChangeLocalizedText(GetPopupScript().CandyTitleLabel, "Next Upgrade");
			RefreshPopupBasicInfo();
			
			ShowPopupUpgradeCandy();
		};
		
		buyState.OnImageClicked = buyState.OnBtnBuyClicked;
	}
	
	#endregion
	
	
	#region Select State
	
	protected override void InitMoreSelectState(ItemActions selectState)
	{
		selectState.OnEnterState += delegate() 
		{
			RefreshProgressBar();
		};
	}
	
	#endregion
	
	
	#region Selected State
	
	protected override void InitMoreSelectedState(ItemActions selectedState)
	{
	}
	
	#endregion
	
	
	/// <summary>
	/// The sprite name is the bar prefix plus the current level, e.g. level 3 gives
	/// "prima-shop-upgraded-bar-3".
	/// </summary>
	protected void RefreshProgressBar()
	{
        mProgressBar.spriteName = "prima-shop-upgraded-bar-" + mSavedData.CurrUpgradedLevel;
	}
	
	protected override void RefreshBuyGUI()
	{
		base.RefreshBuyGUI();	
		
		RefreshProgressBar();
	}
	
	protected void ShowPopupUpgradeCandy()
	{
		// On success the hint is marked used, the upgrade is recorded through
		// mScript.Instance.UpgradeCandy and the level rises. On a shortfall this popup is
		// dismissed and the purchase popup opens for the next upgrade's currency.
		System.Action onBuy = () =>
		{
			System.Action onSuccessCallback = ()=>
			{
				
				MarkSuggestionUsed();
			
				// For candy-5 at level 1, this purchase also sets the saved state to "BUY" before
				// the normal upgrade below runs.
				if(mSavedData.CurrUpgradedLevel == 1 && mSavedData.SprName.NormalSpriteName == "prima-shop-item-candy-5" )
				{
					mScript.Instance.UpgradeCandy(this.name, GetPrice());
					mSavedData.State = "BUY";
				}
				
				
				// When the info reports the pre-max level, the level rises and the item moves to
				// the select state, whose entry only refreshes the bar. Otherwise it stays buyable
				// and the buy GUI is refreshed.
				if (mSavedData.ItemInfo.IsPreMaxUpgradedLevel())
				{
					mSavedData.CurrUpgradedLevel ++;
					
					ChangeState(SelectState);

                    mScript.Instance.UpgradeCandy(this.name, GetPrice());
                    RefreshProgressBar();
				}
				else
				{
                    mScript.Instance.UpgradeCandy(this.name, GetPrice());
					mSavedData.CurrUpgradedLevel ++;
					RefreshBuyGUI();
				}


				FlurryAgent.Instance.logEvent("Shop: Spending Money");
				FlurryAgent.Instance.onPageView();
			};
			
			
			System.Action onInsufficientCallback = ()=>
			{
				GetPopupScript().Dismiss();
				
				GetPopupScript().ShowIabPopup(GetCurrencyType());	
				
			};
			
			CheckEnoughCurrencyCondition(onSuccessCallback, onInsufficientCallback, true);
		};
		
		System.Action onShowPopup = () =>
		{
			
			EnableArrow(false);
			GetPopupScript().CandyUnlockGUI.SetActive(false);
			
			
			// While the hint is unused, opening the popup shows its arrow only when the currency
			// check finds enough to pay.
			if (IsSuggestionUsed() == false)
			{
				CheckEnoughCurrencyCondition(
					()=> {GetPopupScript().ArrowObject.SetActive(true);}, null , false);	
			}
		};
		// Once the hint is used, no close callback is passed.
		System.Action onClosePopup = null;
		
		if (IsSuggestionUsed() == false)
		{
			onClosePopup = () =>
			{
				EnableArrow(false);
				GetPopupScript().ArrowObject.SetActive(false);
			};
		}
		

		GetPopupScript().ShowFirstPopupUnlock(onBuy, onShowPopup, onClosePopup);
	}
	#endregion
	
	public void EnableArrow(bool isEnable)
	{
		mArrow.SetActive(isEnable);
	}
	
	/// <summary>
	/// Reports a hint only in the buy state and only when IsEnoughCurrency holds.
	/// </summary>
	public bool HasSuggestion()
	{
		if (mCurrState == BuyState)
		{
			return IsEnoughCurrency();
		}
		return false;
	}
	
	private bool IsSuggestionUsed()
	{
		// A missing key counts as unused, and every candy item shares this one flag.
		int suggestionUsed = PlayerPrefs.GetInt("CANDY_SUGGESTION", 0);
		
		return (suggestionUsed == 1 ? true : false);
	}
	
	private void MarkSuggestionUsed()
	{
		PlayerPrefs.SetInt("CANDY_SUGGESTION", 1);
	}



	protected override PlayerInfo.InfoType GetCurrencyType()
	{
		// Any next currency other than "coin" is charged in diamonds.
		return (mSavedData.ItemInfo.GetNextCurrency() == "coin" ? PlayerInfo.InfoType.COIN : PlayerInfo.InfoType.DIAMOND);
	}
	
	protected override int GetPrice()
	{
		return mSavedData.ItemInfo.GetNextPrice();
	}
	
	/// <summary>
	/// Opens the purchase popup for the next upgrade's currency without any currency check.
	/// </summary>
	public void Notenough(){
		GetPopupScript().ShowIabPopup(GetCurrencyType());
	}
	
   /// <summary>
   /// Rebuilds the upgrade popup for this item, then sets the description once more after the popup
   /// is shown.
   /// </summary>
   public void reFresh()
   {
		print ("do something now!!");
		RefreshPopupBasicInfo();
		
		ShowPopupUpgradeCandy();
		ChangeLocalizedText(GetPopupScript().CandyDescriptionLabel, mSavedData.ItemInfo.GetNextDescription());
   }
}
