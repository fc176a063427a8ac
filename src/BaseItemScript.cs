/*
 * Base for item behaviours: it holds the item's index and saved data, and finds the root script on
 * the parent object. BaseItemScriptV1 fills these in OnCreate, building new saved data keyed by
 * the concrete type's name.
 */
using UnityEngine;

public class BaseItemScript<T_ROOT, T_INFO, T_SAVED_DATA> : MonoBehaviour
	where T_ROOT : BaseRootScriptV1<T_INFO>
	where T_SAVED_DATA : BaseItemSavedDataV1<T_INFO>, new()
{
	#region Data Members
	private T_ROOT mRootScript;

	protected int mItemIndex;

	protected T_SAVED_DATA mSavedData;
	#endregion

	#region Initialization and Destruction
	protected T_ROOT GetRootScript()
	{
		// Looked up from the direct parent and cached once found; a missing component leaves it
		// null, so the lookup is repeated on the next call.
		if (mRootScript == null)
		{
			mRootScript = transform.parent.gameObject.GetComponent<T_ROOT>();

		}
		return mRootScript;
	}

	public T_SAVED_DATA GetSavedDataOfItem()
	{
		return mSavedData;
	}
	#endregion
}

public class BaseItemScriptV1<T_ROOT, T_INFO, T_SAVED_DATA> : BaseItemScript<T_ROOT, T_INFO, T_SAVED_DATA>
	where T_ROOT : BaseRootScriptV1<T_INFO>
	where T_SAVED_DATA : BaseItemSavedDataV1<T_INFO>, new()
{
	protected virtual void OnCreate(int itemIndex, T_INFO itemInfo)
	{
		mItemIndex = itemIndex;
		mSavedData = new T_SAVED_DATA();
		mSavedData.OnCreateV1(GetType().Name, itemIndex, itemInfo);
	}
}
