/*
 * Builds the place shop from seven sprite-name pairs and the level config's PlaceShopInfos, and
 * mirrors each item's saved data into GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.
 * OnBeforeCreatingRoot clears that list and resets CurrPlaceIndex, OnInitItem appends one entry
 * per item, and OnAfterCreatingRoot selects item 0 when CurrPlaceIndex is still -1.
 * ReloadPlaceItemsSavedData rebuilds the list from the same sources without creating objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlaceRootScript : BaseNormalRootV2<ItemSpriteNames, PlaceShopInfo>
{
	public LevelConfig GameLevelConfig;

	protected override void OnBeforeCreatingRoot ()
	{
		GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.Clear ();
		// -1 marks no selection and is the value tested below and in PlaceItemScript.
		GamePlayConfigs.INSTANCE.CurrPlaceIndex = -1;
	}

	protected override String GetItemPrefabName ()
	{
		return "PlaceItem";
	}

	protected override List<ItemSpriteNames> InitSprNames ()
	{
		List<ItemSpriteNames>  _names = new List<ItemSpriteNames> ();
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-day", "prima-shop-item-bg-day-disabled"));
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-night", "prima-shop-item-bg-night-disabled"));
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-beach", "prima-shop-item-bg-beach-disabled"));
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-desert", "prima-shop-item-bg-desert-disabled"));
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-countryside", "prima-shop-item-bg-countryside-disabled"));
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-city", "prima-shop-item-bg-city-disabled"));
		_names.Add (new ItemSpriteNames ("prima-shop-item-bg-space", "prima-shop-item-bg-space-disabled"));
		return _names;
	}

	protected override List<PlaceShopInfo> InitItemInfos ()
	{
		// Copies into a new list, so changes to the result leave the config's collection
		// untouched.
		return new List<PlaceShopInfo> (this.GameLevelConfig.PlaceShopInfos);
	}

	protected override void OnInitItem (GameObject itemObject, int index, ItemSpriteNames sprName, PlaceShopInfo itemInfo)
	{
		PlaceItemScript newPlaceItemScript = itemObject.GetComponent<PlaceItemScript> ();
		newPlaceItemScript.OnCreate (index, sprName, itemInfo);

		GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.Add (newPlaceItemScript.GetSavedDataOfItem ());
	}

	protected override void OnAfterCreatingRoot ()
	{
		if (GamePlayConfigs.INSTANCE.CurrPlaceIndex == -1)
		{
			PlaceItemScript selectedPlace = this.GetItemObject (0).GetComponent<PlaceItemScript> ();
			selectedPlace.MarkItemSelectedState ();
		}
	}

	public void ReloadPlaceItemsSavedData ()
	{
		GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.Clear ();

		List<ItemSpriteNames> sprNames = this.InitSprNames ();

		List<PlaceShopInfo> itemInfos = this.InitItemInfos ();

		for (int i = 0; i < itemInfos.Count; i++)
		{
			// sprNames has seven entries, so more than seven place infos would make sprNames [i]
			// throw.
			PlaceItemSavedData placeSavedData = PlaceItemScript.ReLoadItemSavedData (typeof(PlaceItemScript), i, sprNames [i], itemInfos [i]);
			GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.Add (placeSavedData);
		}

		if (GamePlayConfigs.INSTANCE.CurrPlaceIndex == -1)
		{
			// Marks the first entry selected through its State string alone, leaving
			// CurrPlaceIndex at -1.
			GamePlayConfigs.INSTANCE.PlaceItemSavedDatas [0].State = "SELECTED";
		}
	}
}
