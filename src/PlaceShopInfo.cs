/*
 * Shop entry whose currency and price sit in private serialized fields, editable in the inspector
 * and changed through the setters.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaceShopInfo : BaseShopInfo
{
		[SerializeField]
		private string
				mCurrency;
		[SerializeField]
		private int
				mPrice;

		#region implemented abstract members of BaseShopInfo

		public override string GetCurrency ()
		{
				return mCurrency;
		}

		public void SetCurrency (string currency)
		{
				this.mCurrency = currency;
		}

		public override int GetPrice ()
		{
				return mPrice;
		}

		public void SetPrice (int price)
		{
				this.mPrice = price;
		}

		#endregion
}
