/*
 * Supplies the special shop's five entries as two lists in the same order, one UNLIMITED_KEY entry
 * followed by four XP entries, and hands each created object's pair to SpecialItemScript.OnCreate.
 * The description constants double as keys that SpecialItemScript compares to decide which
 * PlayerInfo mode gates a buy button. GetSpecialTabScript caches the tab component on first
 * request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialRootScript : BaseNormalRootV2 <ProductSpriteName, SpecialShopInfo>
{
	/// <summary>
	/// Changing these texts changes both the key matching in SpecialItemScript and the text it
	/// passes to ChangeLocalizedText.
	/// </summary>
	public const string NO_ADS_KEY = "No Ads";
	public const string UNLIMITED_KEY = "Unlimited";
	public const string Xp_1_plubs_KEY = "XP + 30% 1 Hour";
	public const string Xp_3_plubs_KEY = "XP + 30% 3 Hours";
	public const string Xp_24_plubs_KEY = "XP + 30% 24 Hours";
	public const string Xp_72_plubs_KEY = "XP + 30% 72 Hours";

	public GameObject mSpecialTabObj;
	private SpecialTabScript mSpecialTabScript;

	/// <summary>
	/// Nothing is reset before creation, unlike the place shop.
	/// </summary>
	protected override void OnBeforeCreatingRoot ()
	{
	}

	protected override String GetItemPrefabName ()
	{
		return "SpecialItem";
	}

	protected override List<SpecialShopInfo> InitItemInfos ()
	{
		List <SpecialShopInfo> result = new List<SpecialShopInfo> ();
		// priceUnlock is the text SpecialItemScript writes into mBuyMoneyNumber; the numeric price
		// and the currency, taken from type, are set separately through SetPrice and SetCurrency.
		SpecialShopInfo itemInfo =  new SpecialShopInfo ()
		{
			characterLevel = 1, type = "coin", currencyUnlock = "coin", priceUnlock = "NT$150", Description = SpecialRootScript.UNLIMITED_KEY
		};
		itemInfo.SetCurrency (itemInfo.type);
		itemInfo.SetPrice (10);
		result.Add (itemInfo);
		SpecialShopInfo itemInfo1 = new SpecialShopInfo ()
		{
			characterLevel = 1, type = "diamond", currencyUnlock = "diamond", priceUnlock = "3", Description = SpecialRootScript.Xp_1_plubs_KEY
		};
		itemInfo1.SetCurrency (itemInfo1.type);
		itemInfo1.SetPrice (3);
		result.Add (itemInfo1);
		SpecialShopInfo itemInfo3 = new SpecialShopInfo (){ characterLevel = 1, type = "diamond", currencyUnlock = "diamond", priceUnlock = "5", Description = SpecialRootScript.Xp_3_plubs_KEY };
		itemInfo3.SetCurrency (itemInfo3.type);
		itemInfo3.SetPrice (5);
		result.Add (itemInfo3);
		SpecialShopInfo itemInfo4 = new SpecialShopInfo () {characterLevel = 1, type = "diamond", currencyUnlock = "diamond", priceUnlock = "15", Description = SpecialRootScript.Xp_24_plubs_KEY};
		itemInfo4.SetCurrency (itemInfo4.type);
		itemInfo4.SetPrice (15);
		result.Add (itemInfo4);
		SpecialShopInfo itemInfo5 = new SpecialShopInfo (){ characterLevel = 1, type = "diamond", currencyUnlock = "diamond", priceUnlock = "30", Description = SpecialRootScript.Xp_72_plubs_KEY};
		itemInfo5.SetCurrency (itemInfo5.type);
		itemInfo5.SetPrice (30);
		result.Add (itemInfo5);
		return result;
	}

	protected override List<ProductSpriteName> InitSprNames ()
	{
		// Kept in the InitItemInfos order: the hearts sprite first, then one bar sprite for each
		// XP entry.
		List <ProductSpriteName> result = new List<ProductSpriteName> ();
		result.Add (new ProductSpriteName ("prima-shop-item-special-unlimitedhearts"));
		result.Add (new ProductSpriteName ("prima-shop-upgraded-bar-1"));
		result.Add (new ProductSpriteName ("prima-shop-upgraded-bar-3"));
		result.Add (new ProductSpriteName ("prima-shop-upgraded-bar-4"));
		result.Add (new ProductSpriteName ("prima-shop-upgraded-bar-6"));
		return result;
	}

	protected override void OnInitItem (GameObject itemObject, int index, ProductSpriteName sprName, SpecialShopInfo itemInfo)
	{
		SpecialItemScript newSpecialItemScript = itemObject.GetComponent<SpecialItemScript> ();
		newSpecialItemScript.OnCreate (index, sprName, itemInfo);
	}

	public SpecialTabScript GetSpecialTabScript ()
	{
		// mSpecialTabObj must be assigned; the component is fetched once and reused.
		if (mSpecialTabScript == null)
		{
			mSpecialTabScript = mSpecialTabObj.GetComponent<SpecialTabScript> ();
		}
		
		return mSpecialTabScript;
	}
}
