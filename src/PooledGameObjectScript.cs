/*
 * Base for pooled objects. Update runs OnUpdate only while the object is not pooled, and enabling
 * the object clears the pooled flag and calls OnGameObjectReused. DestroyOrPutOnPool stores the
 * object in GameObjectPool or destroys it.
 */
using UnityEngine;

public abstract class PooledGameObjectScript : MonoBehaviour
{
	protected bool mIsObjectPooled = false;

	void Update()
	{
		if (!mIsObjectPooled)
		{
			OnUpdate();
		}
	}

    protected abstract void OnUpdate();

    void OnEnable()
    {
        mIsObjectPooled = false;

        OnGameObjectReused();
    }

    protected abstract void OnGameObjectReused();

    protected abstract void OnGamObjectPutOnPool();

    public void DestroyOrPutOnPool()
    {
        if (GameObjectPool.INSTANCE.AddGameObjectToPool(this))
        {
            mIsObjectPooled = true;
            OnGamObjectPutOnPool();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
