/*
 * Currency, price and description for one candy upgrade level.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfo
{
		public string Currency;
		public int Price;
		public string Description;
}
