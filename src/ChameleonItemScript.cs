/*
 * Shows one chameleon skin in the shop, playing its run animation when selected and its idle
 * animation otherwise, and shows a bonus container once the bonus is unlocked. Selecting makes
 * this item the global current chameleon and returns the earlier one to the select state. It also
 * passes the skin name to LevelExpCalculator and starts a looping sound. That sound stops when the
 * item leaves the selected state or the tab is left.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using SmoothMoves;

public class ChameleonItemScript
        : BaseChameleonPlaceScript<ChameleonRootScript, HeroAnimationNames, ChameleonShopInfo, ChameleonSavedData>
{
	public BoneAnimation HeroAnimation;
	public bool unlockBonus = false;
	public GameObject mUnlockBonusContainer;
	
	#region Override functions CUSTOMIZED

	protected override void OnMoreInitItem(HeroAnimationNames sprName)
	{
		base.OnMoreInitItem(sprName);

		PlayHeroAnimation();

		// These subscriptions are removed in OnDestroy, so the tab stops calling into a destroyed
		// item.
		GetRootScript().GetChameleonsTabScript().OnEnterTab += OnEnterChameleonTab;
		GetRootScript().GetChameleonsTabScript().OnLeaveTab += OnLeaveChameleonTab;
	}

	protected void OnEnterChameleonTab()
	{
		// A PlayerPrefs int of 1 under this object's name marks the bonus as unlocked. unlockBonus
		// is not reset to false here, so the container stays visible once shown.
		if(PlayerPrefs.GetInt(this.gameObject.name) == 1)
		{
			unlockBonus = true;
		}
		if(unlockBonus)
		{
			mUnlockBonusContainer.SetActive(true);
		}
		
		PlayHeroAnimation();

		if (mCurrState == SelectedState)
		{
			unlockBonus = true;

			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);

			StartCoroutine("PlaySound");
		}
	}

	protected void OnLeaveChameleonTab()
	{
		if (mCurrState == SelectedState)
		{
			Debug.Log("OnLeaveChameleonTab");
			StopCoroutine("PlaySound");
		}
	}
	
	private void PlayHeroAnimation()
	{
		if(PlayerPrefs.GetInt (this.gameObject.name) == 1)
		{
			unlockBonus = true;
		}
		if(unlockBonus)
		{
			mUnlockBonusContainer.SetActive(true);
		}
		if (mSavedData.State == "SELECTED")
		{
			HeroAnimation.Play(mSavedData.SprName.RunAnimationName);
			mUnlockBonusContainer.SetActive(true);
		}
		else
		{
			HeroAnimation.Play(mSavedData.SprName.IdleAnimationName);
		}
	}
	protected override void RefreshPopupBasicInfo()
	{
		base.RefreshPopupBasicInfo();

		ChangeLocalizedText(GetPopupScript().ChameleonTitleLabel, mSavedData.ItemInfo.Title);
		ChangeLocalizedText(GetPopupScript().ChameleonDescriptionLabel, mSavedData.ItemInfo.Description);
	}
	
	
	#region Init Select State
	

	/// <summary>
	/// The buy button and an image click both open the popup. The unlock callback turns it into a
	/// select dialog by hiding the bar, price and currency, and the reset callback restores the buy
	/// layout.
	/// </summary>
	void EnableSelectPopupForState(ItemActions state)
	{
		state.OnBtnBuyClicked = delegate()
		{
			System.Action onSelectSuccessCallback = () =>
			{
				ChangeState(SelectedState);
			};
			
			System.Action onUnlockSuccessCallback = () =>
			{
				RefreshPopupBasicInfo();
				ChangeLocalizedText(GetPopupScript().BuyLabel, "Select");
				mUnlockBonusContainer.SetActive(true);
                GetPopupScript().BarObj.SetActive(false);
				
				GetPopupScript().PriceLabel.gameObject.SetActive(false);
				GetPopupScript().BuyMoneyType.gameObject.SetActive(false);
			};

			System.Action onResetSelectCallback = () =>
			{
				ChangeLocalizedText(GetPopupScript().BuyLabel, "Buy");
				GetPopupScript().BarObj.SetActive(true);
				
				GetPopupScript().PriceLabel.gameObject.SetActive(true);
				GetPopupScript().BuyMoneyType.gameObject.SetActive(true);
			};

			GetPopupScript().ShowFirstPopupUnlock(onSelectSuccessCallback, onUnlockSuccessCallback, onResetSelectCallback);
			
		};
		

		state.OnImageClicked = state.OnBtnBuyClicked;
	}
	
	protected override void InitMoreSelectState(ItemActions selectState)
	{
		base.InitMoreSelectState(selectState);
		

		
		selectState.OnEnterState += delegate() 
		{
			PlayHeroAnimation();
		};
		
		EnableSelectPopupForState(selectState);
	}
	
	#endregion
	
	
	#region Selected State
	
	protected override void InitMoreSelectedState(ItemActions selectedState)
	{
		base.InitMoreSelectedState(selectedState);
		

		selectedState.OnEnterState += delegate() 
		{
			// -1 means no chameleon is current yet. Otherwise the earlier item returns to the
			// select state before this index becomes current, which keeps a single selected item.
			if (GamePlayConfigs.INSTANCE.CurrChameleonIndex != -1 && 
			    GamePlayConfigs.INSTANCE.CurrChameleonIndex != mItemIndex)
			{
				GetRootScript().GetItemObject(GamePlayConfigs.INSTANCE.CurrChameleonIndex).GetComponent<ChameleonItemScript>().MarkItemSelectState();
			}
			GamePlayConfigs.INSTANCE.CurrChameleonIndex = mItemIndex;
			// Stripping the "Run_" prefix gives the skin suffix, e.g. "Run_gold" becomes "gold".
			LevelExpCalculator.INSTANCE.SetSelectedSkin(mSavedData.SprName.RunAnimationName.Replace("Run_", ""));
			
			PlayHeroAnimation();

			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
				
			StartCoroutine("PlaySound");
			
		};
		
		selectedState.OnLeaveState += delegate() 
		{

			Debug.Log("StopCoroutine");	
            StopCoroutine("PlaySound");
		};
		
		
		EnableSelectPopupForState(selectedState);
	}

	#endregion
	
	/// <summary>
	/// Loops until stopped: wait 0.35 s, play, wait 0.2 s, play, so two plays every 0.55 s. It is
	/// started by name, so StopCoroutine with the same name ends it.
	/// </summary>
	IEnumerator PlaySound()
	{
	        while (true) 
	        {
	            yield return new WaitForSeconds(0.35f);
		
	            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
				
	            yield return new WaitForSeconds(0.2f);

	            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
	        }
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();

		// The tab script is null when the global holder or its tab container is missing, and then
		// no unsubscription is tried.
		if (GetRootScript().GetChameleonsTabScript() != null)
		{
			GetRootScript().GetChameleonsTabScript().OnEnterTab -= OnEnterChameleonTab;
			GetRootScript().GetChameleonsTabScript().OnLeaveTab -= OnLeaveChameleonTab;
		}
    }

	#endregion
}
