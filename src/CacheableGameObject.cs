/*
 * When it starts, a component registers its object in GameObjectCacher under a key chosen by the
 * subclass. When it is destroyed, it removes that key again. The D-pad subclass supplies the DPAD
 * key.
 */
using UnityEngine;

public class CacheableDpad : CacheableGameObject
{
	protected override CachedGameObjectName GetCachedName()
	{
		return CachedGameObjectName.DPAD;
	}

	protected override void OnMoreStart() {}
}

public abstract class CacheableGameObject : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
		GameObjectCacher.INSTANCE.CacheGameObject(GetCachedName(), gameObject);
		OnMoreStart();
    }

	void OnDestroy()
	{
		// The cacher can already be gone when objects are destroyed together.
		if (GameObjectCacher.INSTANCE != null)
		{
			GameObjectCacher.INSTANCE.UnCacheGameObject(GetCachedName());
		}

		OnMoreDestroy();
	}
	
	protected void OnMoreDestroy() {}

	protected abstract CachedGameObjectName GetCachedName();

	protected abstract void OnMoreStart();
}
