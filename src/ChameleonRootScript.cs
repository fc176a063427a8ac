/*
 * Builds the chameleon shop list from nine fixed animation suffixes and the level config's
 * chameleon infos, registering each item's saved data globally. CurrChameleonIndex is reset to -1
 * before building. If it is still -1 after creation, the first item is marked selected.
 * ReloadChameleonItemsSavedData rebuilds only the saved-data list, without creating objects, and
 * applies the same first-item default.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChameleonRootScript
		: BaseFastRootScript<HeroAnimationNames, ChameleonShopInfo>
{
	public LevelConfig GameLevelConfig;

	private ChameleonsTabScript mChameleonsTabScript;
	
    #region Override functions
    
    protected override void OnBeforeCreatingRoot()
    {
        GamePlayConfigs.INSTANCE.ChameleonSavedDatas.Clear();
        
        GamePlayConfigs.INSTANCE.CurrChameleonIndex = -1;
    }
    
    protected override List<HeroAnimationNames> InitSprNames()
    {
        List<HeroAnimationNames> sprNames = new List<HeroAnimationNames>();
        
        sprNames.Add(new HeroAnimationNames("green"));
        sprNames.Add(new HeroAnimationNames("tongue"));
        sprNames.Add(new HeroAnimationNames("gold"));
		sprNames.Add(new HeroAnimationNames("fast"));
		sprNames.Add(new HeroAnimationNames("level"));
		sprNames.Add(new HeroAnimationNames("piranha"));
		sprNames.Add(new HeroAnimationNames("spider"));

                
		sprNames.Add(new HeroAnimationNames("stone"));
		sprNames.Add(new HeroAnimationNames("obstacles"));
        
        return sprNames;
    }
    
    protected override List<ChameleonShopInfo> InitItemInfos()
    {
        return new List<ChameleonShopInfo>(this.GameLevelConfig.ChameleonShopInfos);
    }
    
    
    protected override void OnInitItem(GameObject itemObject, int index, HeroAnimationNames sprName, ChameleonShopInfo itemInfo)
    {
        ChameleonItemScript chameleonItem = itemObject.GetComponent<ChameleonItemScript>();
        
        chameleonItem.OnCreate(index, sprName, itemInfo);
        
        GamePlayConfigs.INSTANCE.ChameleonSavedDatas.Add(chameleonItem.GetSavedDataOfItem());                
    }
    	
	#endregion 



	#region Functions 

	/// <summary>
	/// Lazily caches the tab script from the global holder's ChameleonTabContainer. When either is
	/// missing, it returns null and caches nothing, so later calls try again.
	/// </summary>
	public ChameleonsTabScript GetChameleonsTabScript()
	{
		if (mChameleonsTabScript == null)
		{
			if ((GetGlobalInfoHolderScript() != null) &&
			    (GetGlobalInfoHolderScript().ChameleonTabContainer != null))
			{
				mChameleonsTabScript = GetGlobalInfoHolderScript().ChameleonTabContainer.GetComponent<ChameleonsTabScript>();
			}
			else
			{
				return null;
			}
		}
		
		return mChameleonsTabScript;
	}
	
	#endregion

    protected override void OnAfterCreatingRoot()
    {
        if (GamePlayConfigs.INSTANCE.CurrChameleonIndex == -1)
        {
            // Needs at least one item, since GetItemObject(0) reads the first table child.
            ChameleonItemScript chameleonItem = GetItemObject(0).GetComponent<ChameleonItemScript>();

            chameleonItem.MarkItemSelectedState();
        }
    }

    public void ReloadChameleonItemsSavedData()
    {
        GamePlayConfigs.INSTANCE.ChameleonSavedDatas.Clear();

        List<HeroAnimationNames> sprNames = InitSprNames();
        List<ChameleonShopInfo> itemInfos = InitItemInfos();
        
        // The count follows the info list while sprNames is indexed directly, so the sprite list
        // must have at least as many entries as there are infos.
        for (int i = 0; i < itemInfos.Count; i ++)
        {
            ChameleonSavedData chameleonItemSaveData = ChameleonItemScript.ReLoadItemSavedData(typeof(ChameleonItemScript), i, sprNames[i], itemInfos[i]);
            
            GamePlayConfigs.INSTANCE.ChameleonSavedDatas.Add(chameleonItemSaveData);
        }
        
        if (GamePlayConfigs.INSTANCE.CurrChameleonIndex == -1)
        {
            // Only the saved data is marked selected here, and CurrChameleonIndex stays -1.
            GamePlayConfigs.INSTANCE.ChameleonSavedDatas[0].State = "SELECTED";
        }
    }
}
