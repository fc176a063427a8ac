using UnityEngine;

/// <summary>
/// Adds a description to place pricing.
/// </summary>
public class SpecialShopInfo : PlaceShopInfo
{
		public string Description;
}
