/*
 * Place-style shop entry with an added title and description.
 */
using System;
using UnityEngine;

[Serializable]
public class ChameleonShopInfo : PlaceShopInfo
{
		public string Title;
		public string Description;
}
