/*
 * Candy shop entry whose currency, price and description come from LevelInfos indexed by
 * CurrUpgradedLevel; the Next getters read one entry ahead.
 */
using System;
using UnityEngine;

[Serializable]
public class CandyShopInfo : BaseShopInfo
{
		public const int MAX_UPGRADED_LEVEL = 6;

		public int FirstKey;
		public int CurrUpgradedLevel;
		public LevelInfo[] LevelInfos;

		public LevelInfo GetCurrLevelInfo ()
		{
				return LevelInfos [CurrUpgradedLevel];
		}

		public LevelInfo GetNextLevelInfo ()
		{
				// At the last entry this falls back to the current one; with 7 entries and level
				// 6, both getters return index 6.
				if (CurrUpgradedLevel + 1 < LevelInfos.Length) {
						//return next level;
						return LevelInfos [CurrUpgradedLevel + 1];
				}

				//return last level;
				return LevelInfos [CurrUpgradedLevel];
		}

		public bool IsPreMaxUpgradedLevel ()
		{
				// True only at level 5, one below MAX_UPGRADED_LEVEL.
				if (CurrUpgradedLevel == MAX_UPGRADED_LEVEL - 1) {
						return true;
				}

				return false;
		}

		public override string GetCurrency ()
		{
				return GetCurrLevelInfo ().Currency;
		}

		public override int GetPrice ()
		{
				return GetCurrLevelInfo ().Price;
		}

		public int GetNextPrice ()
		{
				return GetNextLevelInfo ().Price;
		}

		public string GetNextCurrency ()
		{
				return GetNextLevelInfo ().Currency;
		}

		public string GetDescription ()
		{
				return GetCurrLevelInfo ().Description;
		}

		public string GetNextDescription ()
		{
				return GetNextLevelInfo ().Description;
		}
}
