/*
 * Recycles scene objects per script type. GameObjectPool keeps one controller per
 * PooledGameObjectScript subclass, built on first request from a pool info that fixes the prefab
 * source and the capacity. Generating an object pops a stored instance, resets it from the prefab
 * and reactivates it; when nothing is stored, it instantiates the prefab. Returning an object
 * deactivates it and stores it until the capacity is reached. When the application pauses, every
 * controller is dropped and its stored objects are destroyed. The class also hands out descending
 * negative candy z indexes, reusing released ones first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseSinglePoolController
{
	protected int mMaxSize;
	/// <summary>
	/// Holds only inactive instances waiting for reuse; its count is what mMaxSize caps.
	/// </summary>
	protected volatile List<PooledGameObjectScript> mPooledGameObjectScripts = new List<PooledGameObjectScript>();
	protected GameObject mPrefabData;

	public BaseSinglePoolController(int maxSize)
	{
		mMaxSize = maxSize;
	}

	public bool AddGameObjectToPool(PooledGameObjectScript pooledGameObjectScript)
	{	
		// With a maximum of 4 and 4 stored, a fifth object gets false, and PooledGameObjectScript
		// then destroys it.
		if (mPooledGameObjectScripts.Count >= mMaxSize)
		{
			return false;
		}

		mPooledGameObjectScripts.Add(pooledGameObjectScript);
		pooledGameObjectScript.gameObject.SetActive(false);
		
		return true;
		
	}

	protected abstract GameObject GetPrefabData();

	public PooledGameObjectScript GenerateObjectFromSinglePool(Vector3 generatedPos)
	{
		PooledGameObjectScript result = null;
		if (mPooledGameObjectScripts.Count == 0)
		{
			result = Utility.InstantiateGameObject<PooledGameObjectScript>(GetPrefabData(), generatedPos);
		}
		else
		{
			int count = mPooledGameObjectScripts.Count;
			// Takes from the end of the list. Entries whose objects were destroyed elsewhere
			// compare equal to null; they are removed, and the search goes on.
			for (int i = count - 1; i >= 0; i--)
			{
				result = mPooledGameObjectScripts[i];
				mPooledGameObjectScripts.Remove(result);

				if (result != null)
				{
					// The prefab's local values are applied first, but position and rotation are
					// then overwritten, so only the prefab's scale lasts.
					result.gameObject.transform.localPosition = GetPrefabData().transform.localPosition;
					result.gameObject.transform.localScale = GetPrefabData().transform.localScale;
					result.gameObject.transform.localRotation = GetPrefabData().transform.localRotation;
					result.gameObject.transform.position = generatedPos;
	                result.gameObject.transform.rotation = Quaternion.identity;
	                result.gameObject.SetActive(true);

	                return result;
				}
			}

			// Reached only when every stored entry was destroyed; the new instance is in use, so it
			// goes back to the pool only through AddGameObjectToPool, like an empty pool's.
			result = Utility.InstantiateGameObject<PooledGameObjectScript>(GetPrefabData(), generatedPos);

		}
		
		return result;
	}

	/// <summary>
	/// Empties the pool and destroys each stored object that is still alive. The controller stays
	/// usable and instantiates again on demand.
	/// </summary>
	public void ReduceMemory()
	{
		while (mPooledGameObjectScripts.Count > 0)
		{
			PooledGameObjectScript item = mPooledGameObjectScripts[0];
			mPooledGameObjectScripts.Remove(item);
			
			// Entries destroyed elsewhere compare equal to null and are only dropped.
			if (item != null)
			{
				GameObject.Destroy(item.gameObject);
			}
		}
	}
}

public class SinglePoolControllerV1 : BaseSinglePoolController
{
	string mPrefabFullPath;
	public SinglePoolControllerV1(string prefabPath, int maxSize) : base(maxSize)
	{
		mPrefabFullPath = prefabPath;
		
	}

	/// <summary>
	/// Passes the path and the mPrefabData field by reference to Utility.LazyLoadPrefab.
	/// </summary>
	protected override GameObject GetPrefabData()
	{
		return Utility.LazyLoadPrefab<GameObject>(mPrefabFullPath, ref mPrefabData);
	}
}

public class SinglePoolControllerV2 : BaseSinglePoolController
{
	public SinglePoolControllerV2(GameObject prefabData, int maxSize) : base(maxSize)
	{
		mPrefabData = prefabData;
	}

	/// <summary>
	/// The prefab was given directly in the constructor.
	/// </summary>
	protected override GameObject GetPrefabData()
	{
		return mPrefabData;
	}
}

/// <summary>
/// Describes a pool without building it. GameObjectPool creates a controller from it when a type is
/// first requested, and again after a pause has cleared the controllers.
/// </summary>
public abstract class BaseSinglePoolInfo
{
	protected int mMaxSize;

	public BaseSinglePoolInfo(int maxSize)
	{
		mMaxSize = maxSize;
	}

	public abstract BaseSinglePoolController CreateSinglePoolController();
}

public class SinglePoolInfoV1 : BaseSinglePoolInfo
{
	string mPrefabPath;
	
	public SinglePoolInfoV1(string prefabPath, int maxSize) : base(maxSize)
	{
		mPrefabPath = prefabPath;
	}

	public override BaseSinglePoolController CreateSinglePoolController()
	{
		return new SinglePoolControllerV1(mPrefabPath, mMaxSize);
	}	
}

public class SinglePoolInfoV2 : BaseSinglePoolInfo
{
	GameObject mPrefabData;
	
	public SinglePoolInfoV2(GameObject prefabData, int maxSize) : base(maxSize)
	{
		mPrefabData = prefabData;
	}

	public override BaseSinglePoolController CreateSinglePoolController()
	{
		return new SinglePoolControllerV2(mPrefabData, mMaxSize);
	}	
}

public class GameObjectPool : MonoBehaviour
{
	public static GameObjectPool INSTANCE = null;
	
	Dictionary<Type, BaseSinglePoolInfo> mPoolInfos;

	public GameObject CandyPrefab;
	public GameObject CandyMode;
	public GameObject TimeMode;
	public GameObject CoinPrefab;
	public GameObject LevelUpPrefab;

	GameObject mPiranhaPrefab;
	/// <summary>
	/// One live controller per script type; all entries are removed on pause.
	/// </summary>
	volatile Dictionary<Type, BaseSinglePoolController> mMultiplePoolController = new Dictionary<Type, BaseSinglePoolController>();
	volatile List<int> mUsingCandyZIndex = new List<int>();
    volatile List<int> mAvailableCandyZIndex = new List<int>();
    /// <summary>
    /// The lowest z index issued since the last reset, with -1 meaning none.
    /// </summary>
    int MAX_CANDY_Z_INDEX = -1;

    /// <summary>
    /// The newest pool becomes INSTANCE, and the older pool's object is destroyed.
    /// </summary>
    void Awake()
    {
        if (INSTANCE != null)
        {
            Destroy(INSTANCE.gameObject);
            INSTANCE = null;
        }

        INSTANCE = this;
    }

	public GameObject GetPiranhaPrefab()
	{
		return Utility.LazyLoadPrefab<GameObject>("MainGame/Piranha", ref mPiranhaPrefab);
	}

	Dictionary<Type, BaseSinglePoolInfo> GetPoolInfos()
	{
		if (mPoolInfos == null)
		{
			mPoolInfos = new Dictionary<Type, BaseSinglePoolInfo>();
			// Only Piranha, Candy and Level have entries, so any other type makes the lookup in
			// GetSinglePoolControllerForType throw KeyNotFoundException. Capacities are 4, 5 and
			// 1.
			mPoolInfos.Add(typeof(Piranha), new SinglePoolInfoV1("MainGame/Piranha", 4));
			// CandyPrefab and LevelUpPrefab are read on the first call only, so later changes to
			// those fields do not reach these infos.
			mPoolInfos.Add(typeof(Candy), new SinglePoolInfoV2(CandyPrefab, 5));
	        mPoolInfos.Add(typeof(Level), new SinglePoolInfoV2(LevelUpPrefab, 1));
		}

		return mPoolInfos;
	}

	BaseSinglePoolController GetSinglePoolControllerForType(Type scriptType)
	{
		if (mMultiplePoolController.ContainsKey(scriptType))
		{
			return mMultiplePoolController[scriptType];
		}

		BaseSinglePoolController result = GetPoolInfos()[scriptType].CreateSinglePoolController();
		mMultiplePoolController.Add(scriptType, result);

		return result;
	}

	public bool AddGameObjectToPool(PooledGameObjectScript pooledGameObjectScript)
	{
		// Keyed by the exact runtime type, so a subclass of a registered type finds no entry.
		return GetSinglePoolControllerForType(pooledGameObjectScript.GetType()).AddGameObjectToPool(pooledGameObjectScript);
	}

	public T GenerateGameObjectFromPool<T>(Vector3 generatedPos) where T : PooledGameObjectScript
	{
		// Picks the pool by T, the same key that AddGameObjectToPool derives from GetType().
		return (T)GetSinglePoolControllerForType(typeof(T)).GenerateObjectFromSinglePool(generatedPos);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Keys are copied first because removing entries while enumerating Keys would throw
			// InvalidOperationException.
			Type[] keyArray = new Type[mMultiplePoolController.Keys.Count];
			mMultiplePoolController.Keys.CopyTo(keyArray, 0);

			foreach (Type poolType in keyArray)
			{	
				BaseSinglePoolController pool = mMultiplePoolController[poolType];
				mMultiplePoolController.Remove(poolType);
			
				// Only objects sitting in the pool are destroyed. Active ones go to a freshly
				// created controller when they are returned.
				pool.ReduceMemory();
			}
		}
	}

	public void ResetCandyZIndexs()
	{
	    MAX_CANDY_Z_INDEX = -1;
		mUsingCandyZIndex.Clear();
		mAvailableCandyZIndex.Clear();
	}
	
	public int GetMaxCandyZIndex()
	{
		return MAX_CANDY_Z_INDEX;
	}

	/// <summary>
	/// Released indexes are reused first; otherwise the running minimum is decremented. After a
	/// reset, two calls give -2 and -3. Releasing -2 makes the next call return -2, and the call
	/// after that returns -4.
	/// </summary>
	public int TakeCandyZIndex()
	{
		if (mAvailableCandyZIndex.Count > 0)
		{
			int result = mAvailableCandyZIndex[0];
			mAvailableCandyZIndex.Remove(result);
			mUsingCandyZIndex.Add(result);

			return result;
		}
		
		MAX_CANDY_Z_INDEX--;
		mUsingCandyZIndex.Add(MAX_CANDY_Z_INDEX);

		return MAX_CANDY_Z_INDEX;
	}
	
	public void UnTakeCandyZIndex(int candyZIndex)
	{
		// The index is appended, so released indexes come back in release order.
		mAvailableCandyZIndex.Add(candyZIndex);
		mUsingCandyZIndex.Remove(candyZIndex);
	}

    void OnDestroy()
    {
		CandyPrefab = null;
		mAvailableCandyZIndex = null;
        mUsingCandyZIndex = null;

        mMultiplePoolController.Clear();
        mMultiplePoolController = null;

        // A newer pool may already have taken INSTANCE (Awake destroys the old one at the end of
        // the frame).
        if (INSTANCE == this)
        {
            INSTANCE = null;
        }
    }
}
