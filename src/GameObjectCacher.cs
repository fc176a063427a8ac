/*
 * Maps CachedGameObjectName keys to scene objects so that scripts can register, look up and drop
 * objects by key. It also exposes the HUD background camera. A newer cacher's Awake destroys the
 * previous cacher's object.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectCacher : MonoBehaviour
{
	public static GameObjectCacher INSTANCE = null;
	private Dictionary<CachedGameObjectName, GameObject> mCachedObjectDic = new Dictionary<CachedGameObjectName, GameObject>();
	public tk2dCamera HudBackgroundCamera;

    void Awake()
    {
        if (INSTANCE != null)
        {
            Destroy(INSTANCE.gameObject);
            INSTANCE = null;
        }

        INSTANCE = this;
    }

	public void CacheGameObject(CachedGameObjectName gameObjectName, GameObject cachedGameObject)
	{
		// The first registration for a key wins; later registrations are logged and ignored.
		if (mCachedObjectDic.ContainsKey(gameObjectName))
		{
			Debug.Log("GameObject " + gameObjectName + " cached, so do nothing!");
			return;
		}

		mCachedObjectDic.Add(gameObjectName, cachedGameObject);
	}

	public GameObject GetCachedGameObject(CachedGameObjectName gameObjectName)
	{
		// The dictionary indexer throws KeyNotFoundException when the key was never cached or has
		// been removed.
		return mCachedObjectDic[gameObjectName];
	}

	public void UnCacheGameObject(CachedGameObjectName gameObjectName)
	{
		mCachedObjectDic.Remove(gameObjectName);
	}

    void OnDestroy()
    {
		mCachedObjectDic.Clear();
		mCachedObjectDic = null;
        // A newer cacher may already have taken INSTANCE.
        if (INSTANCE == this)
        {
            INSTANCE = null;
        }
    }
}
