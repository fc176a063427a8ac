/*
 * Shows one special shop entry and wires its buy button. When the description equals UNLIMITED_KEY
 * or NO_ADS_KEY, OnMoreInitItem registers a PlayerInfo UI action that disables the buy button
 * while the matching mode is on, UpdateBtnBuyState applies that check at once, and OnDestroy
 * removes the action again. The unlock, select and selected overrides are empty and do not call
 * the base.
 */
using UnityEngine;

public class SpecialItemScript : BaseItemScriptV2 <SpecialRootScript, ProductSpriteName, SpecialShopInfo, BaseItemSavedDataV2 <ProductSpriteName, SpecialShopInfo>>
{
	public UIImageButton BtnBuy;
	public UISprite mProductImage;
	public UILabel mDescription;

	protected override void OnMoreInitItem (ProductSpriteName sprName)
	{
		mProductImage.spriteName = sprName.SpriteName;
		mBuyMoneyNumber.text = mSavedData.ItemInfo.priceUnlock;
		this.ChangeLocalizedText (mDescription, mSavedData.ItemInfo.Description);

		// The description text doubles as the key, so the XP entries match neither branch and
		// register nothing.
		if (mSavedData.ItemInfo.Description == SpecialRootScript.UNLIMITED_KEY)
		{
			PlayerInfo.INSTANCE.SetUIAction (PlayerInfo.InfoType.UNLIMITED_HEART, () =>
			{
				BtnBuy.isEnabled = !PlayerInfo.INSTANCE.IsUnlimitedHeartMode ();
			});
		}
		else if (mSavedData.ItemInfo.Description == SpecialRootScript.NO_ADS_KEY)
		{
			PlayerInfo.INSTANCE.SetUIAction (PlayerInfo.InfoType.NO_ADS, () =>
			{
				BtnBuy.isEnabled = !PlayerInfo.INSTANCE.IsNoAdsMode ();
			});
		}
		this.UpdateBtnBuyState ();
	}

	private void UpdateBtnBuyState ()
	{
		Debug.Log ("On SpecialItemScript and IsUnlimitedHeartMode = " + PlayerInfo.INSTANCE.IsUnlimitedHeartMode ());
		Debug.Log ("On SpecialItemScript and IsNoAdsMode = " + PlayerInfo.INSTANCE.IsNoAdsMode ());
		if (mSavedData.ItemInfo.Description == SpecialRootScript.UNLIMITED_KEY)
		{
			BtnBuy.isEnabled = !PlayerInfo.INSTANCE.IsUnlimitedHeartMode ();
			mScript.Instance.noAds ();
		}
		else if (mSavedData.ItemInfo.Description == SpecialRootScript.NO_ADS_KEY)
		{
			BtnBuy.isEnabled = !PlayerInfo.INSTANCE.IsNoAdsMode ();
			mScript.Instance.InfiniteLife ();
		}
	}

	protected override void InitMoreUnlockState (ItemActions unlockState)
	{
	}

	protected override void InitMoreBuyState (ItemActions buyState)
	{
		buyState.OnBtnBuyClicked += () =>{
			print(gameObject.name);
			// Only an object named exactly SpecialItem0 goes to GoogleIAB.purchaseProduct with a
			// fixed id; any other name is handed to mScript.Instance.XpItemSelect.
			if(gameObject.name == "SpecialItem0"){
				GoogleIAB.purchaseProduct("candycrushmeleon_07");
			}else{
				mScript.Instance.XpItemSelect(gameObject.name);
			}
		};
	}

	protected override void InitMoreSelectState (ItemActions selectState)
	{
	}

	protected override void InitMoreSelectedState (ItemActions selectedState)
	{
	}

	protected override void OnDestroy ()
	{
		// Removes by the same type chosen at registration, before base cleanup runs.
		if (mSavedData.ItemInfo.Description == SpecialRootScript.UNLIMITED_KEY)
		{
			PlayerInfo.INSTANCE.RemoveUIAction (PlayerInfo.InfoType.UNLIMITED_HEART);
		}
		else if (mSavedData.ItemInfo.Description == SpecialRootScript.NO_ADS_KEY)
		{
			PlayerInfo.INSTANCE.RemoveUIAction (PlayerInfo.InfoType.NO_ADS);
		}

		base.OnDestroy ();
	}
}
