/*
 * Serializable shop fields shared by item infos; subclasses decide where currency and price come
 * from.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class BaseShopInfo
{
		public string type;
		public int characterLevel;
		public string priceUnlock;
		public string currencyUnlock;

		public abstract string GetCurrency ();

		public abstract int GetPrice ();
}
