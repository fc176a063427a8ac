/*
 * Creates list items by instantiating a prefab through a PrefabLoader that is built once and named
 * by the subclass.
 */
using System;using UnityEngine;

public abstract class BaseNormalRootScript<T_SPR_NAME, T_INFO> : BaseRootScriptV2<T_SPR_NAME, T_INFO> where T_INFO : BaseShopInfo
{
    #region Data Members

    private PrefabLoader mPrefabLoader;
    #endregion

    #region Initialization and Destruction
    protected abstract string GetItemPrefabName();
    protected PrefabLoader GetPrefabLoader()
    {
        if (mPrefabLoader == null)
        {
            // Built on first use with the prefab name the subclass returns, and reused for every
            // later item.
            mPrefabLoader = new PrefabLoader("TouramentPrefab", GetItemPrefabName());
        }
        return mPrefabLoader;
    }

    protected override GameObject OnCreateItem(int itemIndex)
    {
        // The first argument joins the prefab name and the index, so "Candy" with index 3 gives
        // "Candy3".
        return GetPrefabLoader().InstantiateNewItemObject(GetItemPrefabName() + itemIndex, gameObject);
    }
    #endregion
}
