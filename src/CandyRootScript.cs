/*
 * Builds the candy shop list from eight fixed sprite names in display order and item infos copied
 * from the level config, making one CandyItemScript per info entry. Each item's saved data is
 * appended to the global candy saved-data list. mCandyPrice counts the items as they are
 * initialised, and candy items use that count to compute their displayed price.
 */
using UnityEngine;
using System.Collections.Generic;

public class CandyRootScript
		: BaseNormalRootV2<ItemSpriteNames, CandyShopInfo>
{
	public  LevelConfig GameLevelConfig;
	private static CandyRootScript mCandyRootScript;
	
	public  int mCandyPrice;

	
	
	/// <summary>
	/// Lazily finds a CandyRootScript in the scene and caches it for static access by candy items.
	/// </summary>
	public static CandyRootScript MCandyRootScript 
	{
		get
		{
			if (mCandyRootScript == null)
			{
				mCandyRootScript = FindObjectOfType(typeof(CandyRootScript)) as CandyRootScript;
			}
			
			return mCandyRootScript;
		}
		
	}
	
	#region Overridden functions
	
	protected override void OnBeforeCreatingRoot()
	{
		// Clearing the saved-data list and the price counter first keeps them in step with item
		// indexes when the root is rebuilt.
		GamePlayConfigs.INSTANCE.CandyItemSavedDatas.Clear();
		mCandyPrice = 0;
	}

	
	protected override string GetItemPrefabName()
	{
		return "CandyItem";
	}
	
	
	protected override List<ItemSpriteNames> InitSprNames()
	{
		List<ItemSpriteNames> sprNames = new List<ItemSpriteNames>();
		
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-1", "prima-shop-item-candy-1"));
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-6", "prima-shop-item-candy-6"));
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-2", "prima-shop-item-candy-2"));
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-8", "prima-shop-item-candy-8"));
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-9", "prima-shop-item-candy-9"));
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-7", "prima-shop-item-candy-7"));
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-11", "prima-shop-item-candy-11"));
		
		sprNames.Add(new ItemSpriteNames("prima-shop-item-candy-5", "prima-shop-item-candy-5"));
		
		return sprNames;
	}
	
	protected override List<CandyShopInfo> InitItemInfos()
	{
		// A new list is built, so the root works on its own list while the elements stay shared
		// with the config.
		return new List<CandyShopInfo>(this.GameLevelConfig.CandyShopInfos);
	}
	
	
	protected override void OnInitItem(GameObject itemObject, int index, ItemSpriteNames sprName, CandyShopInfo itemInfo)
	{
		CandyItemScript candyItem = itemObject.GetComponent<CandyItemScript>();
		
		candyItem.OnCreate(index, sprName, itemInfo);
		
		GamePlayConfigs.INSTANCE.CandyItemSavedDatas.Add(candyItem.GetSavedDataOfItem());
        // After the loop this equals the number of items created.
        mCandyPrice++;
	}

    /// <summary>
    /// Clears the global candy saved data without rebuilding items or resetting mCandyPrice.
    /// </summary>
    public void rootCandy()
    {
        GamePlayConfigs.INSTANCE.CandyItemSavedDatas.Clear();
	}

	
	#endregion
}
