/*
 * Supplies list items from a fixed array of objects set in the inspector instead of creating new
 * ones.
 */
using UnityEngine;

public abstract class BaseFastRootScript<T_SPR_NAME, T_INFO> : BaseRootScriptV2<T_SPR_NAME, T_INFO> where T_INFO : BaseShopInfo
{
    #region Data Members
    //Avoid memory created when calling ShopData.INSTANCE.GetCandiesShopInfos()                     
    public GameObject[] ItemObjects;
    #endregion

    #region Initialization and Destruction
    protected override GameObject OnCreateItem(int itemIndex)
    {
        // An itemIndex outside the array throws IndexOutOfRangeException.
        return ItemObjects[itemIndex];
    }
    #endregion
}
