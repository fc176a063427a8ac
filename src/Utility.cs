using System;
using UnityEngine;

public class Utility
{
    /// <summary>
    /// Factory used by LazyLoad to build a value only when the holder is empty.
    /// </summary>
    public delegate T LazyLoadCallback<T>();

    /// <summary>
    /// Check active GameObject
    /// </summary>
    /// <returns><c>true</c>, if active was ised, <c>false</c> otherwise.</returns>
    /// <param name="gameObject">Object.</param>
	public static bool IsActive(GameObject gameObject)
	{
		if (gameObject.active)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="gameObject">Object.</param>
    /// <param name="active">If set to <c>true</c> active.</param>
	public static void SetActive (GameObject gameObject, bool active)
	{
		if(IsActive(gameObject) != active)
		{
			// SetActiveRecursively also changes every child, so children with other states are
			// overwritten.
			gameObject.SetActiveRecursively(active);
		}
	}

    /// <summary>
    /// Instantiates the game object.
    /// </summary>
    /// <returns>The game object.</returns>
    /// <param name="prefabData">Prefab data.</param>
    /// <param name="position">Position.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T InstantiateGameObject<T>(UnityEngine.Object prefabData, Vector3 position)
        where T : Component
    {
        // The prefab must be a GameObject; any other Object makes this cast throw.
        GameObject goObj = (GameObject)GameObject.Instantiate(prefabData,position,Quaternion.identity);
        return goObj.GetComponent<T>();
    }

    /// <summary>
    /// Instantiates the game object.
    /// </summary>
    /// <returns>The game object.</returns>
    /// <param name="relativePrefabPath">Relative prefab path.</param>
    /// <param name="position">Position.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T InstantiateGameObject<T>(String relativePrefabPath, Vector3 position) 
        where T : Component
	{
		// A wrong path makes goPrefab null, and Instantiate then throws.
		GameObject goPrefab = Resources.Load (relativePrefabPath) as GameObject;
		return InstantiateGameObject<T> (goPrefab, position);
	}

    /// <summary>
    /// Instantiates the game object.
    /// </summary>
    /// <param name="relativePrefabPath">Relative prefab path.</param>
    public static void InstantiateGameObject (String relativePrefabPath)
    {
        GameObject goPrefab = Resources.Load (relativePrefabPath) as GameObject;
        GameObject.Instantiate(goPrefab, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Lazy lazy load instance if object holder nil
    /// </summary>
    /// <param name="objectHolder">Object holder.</param>
    /// <param name="lazyLoadCallback">Lazy load callback.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T LazyLoad<T>(ref T objectHolder,LazyLoadCallback<T> lazyLoadCallback)
    {
        // For a Unity object this uses Unity's overloaded equality only when T is known to be a
        // Unity type; in this generic it is a plain reference check, so a destroyed object is not
        // reloaded.
        if (objectHolder == null)
        {
            objectHolder = lazyLoadCallback();
        }
        
        return objectHolder;
    }

    /// <summary>
    /// Lazies the load prefab if holder nil
    /// </summary>
    /// <returns>The load prefab.</returns>
    /// <param name="relativePrefabPath">Relative prefab path.</param>
    /// <param name="configObjectHolder">Config object holder.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T LazyLoadPrefab<T>(string relativePrefabPath,ref T configObjectHolder) where T : UnityEngine.Object
    {
        if (configObjectHolder == null)
        {
            configObjectHolder = Resources.Load(relativePrefabPath) as T;
        }

        return configObjectHolder;
    }


    /// <summary>
    /// Initial game object if holder nil
    /// </summary>
    /// <returns>The instantiate prefab.</returns>
    /// <param name="relativePrefabPath">Relative prefab path.</param>
    /// <param name="objectHolder">Object holder.</param>
    public static GameObject LazyInstantiatePrefab(String relativePrefabPath,GameObject parentObject,ref GameObject objectHolder)
    {
        if (objectHolder == null)
        {
            GameObject goPrefab = Resources.Load (relativePrefabPath) as GameObject;
            objectHolder = GameObject.Instantiate(goPrefab,Vector3.zero,Quaternion.identity) as GameObject;
            // Parent is set before the local values are copied so the prefab's local pose applies
            // relative to parentObject.
            objectHolder.transform.parent = parentObject.transform;
            objectHolder.transform.localPosition = goPrefab.transform.localPosition;
            objectHolder.transform.localRotation = goPrefab.transform.localRotation;
            objectHolder.transform.localScale = goPrefab.transform.localScale;
        }
        
        return objectHolder;
    }

    /// <summary>
    /// Inits the and get component from game object.
    /// </summary>
    /// <returns>The and get component from game object.</returns>
    /// <param name="relativePrefabPath">Relative prefab path.</param>
    /// <param name="parentObject">Parent object.</param>
    /// <param name="componentHolder">Component holder.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T LazyInstantiateAndGetComponent<T>(String relativePrefabPath,GameObject parentObject,ref T componentHolder) where T : Component
    {
        if (componentHolder == null)
        {
            GameObject goPrefab = Resources.Load (relativePrefabPath) as GameObject;
            GameObject goObj = GameObject.Instantiate(goPrefab,Vector3.zero,Quaternion.identity) as GameObject;

            goObj.transform.parent = parentObject.transform;
            goObj.transform.localPosition = goPrefab.transform.localPosition;
            goObj.transform.localRotation = goPrefab.transform.localRotation;
            goObj.transform.localScale = goPrefab.transform.localScale;

            // Null if the instance lacks a T, so the next call will instantiate another copy.
            componentHolder = goObj.GetComponent<T>();
        }
        
        return componentHolder;
    }

    /// <summary>
    /// Localize with the specified label and key.
    /// </summary>
    /// <param name="label">Label.</param>
    /// <param name="key">Key.</param>
    public static void Localize(UILabel label, string key)
    {
        // The label must carry a UILocalize component, or this throws.
        UILocalize localize = label.GetComponent<UILocalize>();
        localize.key = key;
    }
}
