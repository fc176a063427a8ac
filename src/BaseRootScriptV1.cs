/*
 * Base for shop root objects that gives lazy, cached access to the global info holder's script, to
 * the UITable on this object, and to table children by index.
 */
using UnityEngine;

public class BaseRootScriptV1<T_INFO> : MonoBehaviour
{
	public GameObject GlobalInfoHolder;

	private GlobalInfoHolderScript mGlobalInfoHolderScript;


	private UITable mTable;
	
	
	#region Getter functions
	
	public GlobalInfoHolderScript GetGlobalInfoHolderScript()
	{
		if (mGlobalInfoHolderScript == null)
		{
			if (GlobalInfoHolder != null)
			{
				mGlobalInfoHolderScript = GlobalInfoHolder.GetComponent<GlobalInfoHolderScript>();
			}
			else
			{
				// With no holder assigned nothing is cached, so a later call tries again.
				return null;
			}
		}

		return mGlobalInfoHolderScript;
	}

	public UITable GetTable()
	{
		if (mTable == null)
		{
			mTable = GetComponent<UITable>();
		}
		
		return mTable;
	}
	
	public GameObject GetItemObject(int itemIndex)
	{
		return GetTable().children[itemIndex].gameObject;
	}
	
	#endregion
}
