/*
 * Save record for places, adding nothing to the V2 base.
 */
using UnityEngine;

public class PlaceItemSavedData : BaseItemSavedDataV2<ItemSpriteNames, PlaceShopInfo>
{

}
