/*
 * Adds place-specific handlers to each state of one background shop item: on entering a state,
 * EnablePlaceImage swaps mBtnCandy's sprites. Entering the selected state first returns the
 * previously selected item to the select state, then stores mItemIndex in
 * GamePlayConfigs.INSTANCE.CurrPlaceIndex, the shared index through which one item finds the other
 * via PlaceRootScript.GetItemObject.
 */
using UnityEngine;

public class PlaceItemScript : BaseChameleonPlaceScript<PlaceRootScript, ItemSpriteNames, PlaceShopInfo, PlaceItemSavedData>
{
	protected override void OnMoreInitItem (ItemSpriteNames sprName)
	{
		base.OnMoreInitItem (sprName);

		ChangeButtonState (mBtnCandy, sprName.NormalSpriteName, sprName.PressedSpriteName);
	}

	protected override void RefreshPopupBasicInfo ()
	{
		base.RefreshPopupBasicInfo ();
		GetPopupScript ().PlaceImage.spriteName = mSavedData.SprName.NormalSpriteName;
	}

	protected override void InitMoreBuyState (ItemActions buyState)
	{
		base.InitMoreBuyState (buyState);

		buyState.OnEnterState += () =>
		{
				EnablePlaceImage (true);
		};

		print("you buy stage is " + this.gameObject.name);
		// Clearing OnImageClicked here and in the unlock state leaves image clicks with no handler
		// in those states.
		buyState.OnImageClicked = null;
	}

	protected override void InitMoreUnlockState (ItemActions unlockState)
	{
		base.InitMoreUnlockState (unlockState);
		
		unlockState.OnEnterState += () =>
		{
				EnablePlaceImage (false);
		};
		
		unlockState.OnImageClicked = null;
	}

	protected override void InitMoreSelectState (ItemActions selectState)
	{
		base.InitMoreSelectState (selectState);

		selectState.OnEnterState += () =>
		{
			EnablePlaceImage (true);
		};
	}

	protected override void InitMoreSelectedState (ItemActions selectedState)
	{
		base.InitMoreSelectedState (selectedState);

		selectedState.OnEnterState += () =>
		{
			// -1 means nothing is selected yet, and re-entering with the same index skips the
			// demotion.
			if (GamePlayConfigs.INSTANCE.CurrPlaceIndex != -1 && GamePlayConfigs.INSTANCE.CurrPlaceIndex != mItemIndex)
			{
				GetRootScript ().GetItemObject (GamePlayConfigs.INSTANCE.CurrPlaceIndex).GetComponent<PlaceItemScript> ().MarkItemSelectState ();
			}

			GamePlayConfigs.INSTANCE.CurrPlaceIndex = mItemIndex;
			EnablePlaceImage (true);
		};
	}

	/// <summary>
	/// True passes the normal sprite twice; false passes the pressed sprite, the disabled one from
	/// PlaceRootScript, first and the normal sprite second.
	/// </summary>
	private void EnablePlaceImage (bool isPlaceImageEnabled)
	{
		if (isPlaceImageEnabled)
		{
			this.ChangeButtonState (mBtnCandy, mSavedData.SprName.NormalSpriteName, mSavedData.SprName.NormalSpriteName);
		}
		else
		{
			this.ChangeButtonState (mBtnCandy, mSavedData.SprName.PressedSpriteName, mSavedData.SprName.NormalSpriteName);
		}
	}
}
