/*
 * Creates shop items for the root lifecycle in BaseRootScriptV2 by cloning one prefab per index
 * and naming each clone with the prefab name plus the index, e.g. "CandyItem3".
 */
using UnityEngine;



public abstract class BaseNormalRootV2<T_SPR_NAME, T_INFO> : BaseRootScriptV2<T_SPR_NAME, T_INFO>
		where T_INFO : BaseShopInfo
{
	
	#region Customized functions
	
	public GameObject ItemPrefabData;

	
	protected abstract string GetItemPrefabName();
	
	
	#endregion
	
	
	#region Overriden virtual functions
	
	protected override  GameObject OnCreateItem(int itemIndex)
	{
		GameObject itemObject = Instantiate(ItemPrefabData,Vector3.zero, Quaternion.identity) as GameObject;
		
		
		itemObject.name = GetItemPrefabName() + itemIndex;
		
		// Local position and scale are copied after parenting, so they apply relative to this
		// root.
		itemObject.transform.parent = this.gameObject.transform;
		
		itemObject.transform.localPosition = ItemPrefabData.transform.localPosition;
		itemObject.transform.localScale = ItemPrefabData.transform.localScale;
		
		
		return itemObject;
	}
	
	#endregion
}
