/*
 * Adds price handling to the item state machine. Subclasses supply a currency type and a price,
 * which feed the item's price GUI, the shared unlock popup, and an affordability check. The check
 * can deduct the price before running a success callback, or run a failure callback instead.
 */
using System;


public abstract class BaseItemScriptV3<T_ROOT, T_SPR_NAME, T_INFO, T_SAVED_DATA> :
    BaseItemScriptV2<T_ROOT, T_SPR_NAME, T_INFO, T_SAVED_DATA>
    where T_ROOT : BaseRootScriptV2<T_SPR_NAME, T_INFO>
    where T_INFO : BaseShopInfo
    where T_SAVED_DATA : BaseItemSavedDataV2<T_SPR_NAME, T_INFO>, new()
{
    protected abstract PlayerInfo.InfoType GetCurrencyType();

    protected abstract int GetPrice();

    protected virtual void RefreshBuyGUI()
    {
        // Any currency type other than COIN is shown with the diamond sprite.
        mBuyMoneyType.spriteName = GetCurrencyType() == PlayerInfo.InfoType.COIN 
            ? "prima-shop-price-coin" : "prima-shop-price-diamond";
        mBuyMoneyNumber.text = GetPrice().ToString();
    }

    protected virtual void RefreshPopupBasicInfo()
    {
        GetPopupScript().MoneySpriteType.spriteName = GetCurrencyType() == PlayerInfo.InfoType.COIN
            ? "prima-shop-price-coin" : "prima-shop-price-diamond";
        GetPopupScript().PriceLabel.text = GetPrice().ToString();
    }

    protected bool IsEnoughCurrency()
    {
        // An equal balance is enough; for example, 100 coins against a price of 100 passes.
        return PlayerInfo.INSTANCE.GetInfo(GetCurrencyType()) >= GetPrice();
    }

    protected void CheckEnoughCurrencyCondition(Action enoughCurrencyCallback, Action notEnoughCurrencyCallback,
        bool autoDecCurrency = true)
    {
        if (IsEnoughCurrency())
        {
            if (autoDecCurrency)
            {
                // The price is deducted before the success callback runs, so the callback sees the
                // reduced balance, which is 0 in the example above.
                PlayerInfo.INSTANCE.DecInfo(GetCurrencyType(), GetPrice(),true);
            }

            if (enoughCurrencyCallback != null)
            {
                enoughCurrencyCallback();
            }
        }
        else if (notEnoughCurrencyCallback != null)
        {
            notEnoughCurrencyCallback();
        }
    }
}
