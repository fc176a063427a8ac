/*
 * Loads prefabs from Resources under a base path and instantiates copies that keep the prefab's
 * local position and scale after parenting. The item prefab given at construction is cached on
 * first use, while LoadPrefabData loads afresh on every call. The three-argument
 * InstantiateNewItemObject also wires drag cameras.
 */
using System;
using UnityEngine;

public class PrefabLoader
{
	private string mPrefabBasePath;
	private string mItemPrefabName;
	private GameObject mPrefabData;

	public PrefabLoader (string prefabBasePath, string itemPrefabName)
	{
		this.mPrefabBasePath = prefabBasePath;
		this.mItemPrefabName = itemPrefabName;
	}

	private GameObject GetItemPrefabData ()
	{
		if (mPrefabData == null)
		{
			this.mPrefabData = this.LoadPrefabData (mItemPrefabName);
		}

		return this.mPrefabData;
	}

	private String GetActualPrefabPath (String itemPrefabName)
	{
		// For example base TouramentPrefab and name RankingIcon give TouramentPrefab/RankingIcon;
		// a base already ending in a slash is not given a second one.
		if (mPrefabBasePath.EndsWith ("/"))
		{
			return mPrefabBasePath + itemPrefabName;
		}

		return mPrefabBasePath + "/" + itemPrefabName;
	}

	public GameObject LoadPrefabData (String prefabName)
	{
		return Resources.Load (this.GetActualPrefabPath (prefabName)) as GameObject;
	}

	public GameObject InstantiateGameObject (String gameobjectName, GameObject parentObj = null)
	{
		return InstantiateGameObject (this.GetItemPrefabData (), gameobjectName, parentObj);
	}

	public GameObject InstantiateGameObject (GameObject prefabData, String gameobjectName, GameObject parentObj)
	{
		GameObject newGameObj = GameObject.Instantiate (prefabData, UnityEngine.Vector3.zero, Quaternion.identity) as GameObject;
		newGameObj.name = gameobjectName;

		if (parentObj != null)
		{
			newGameObj.transform.parent = parentObj.transform;
		}

		// Copied after parenting, because setting transform.parent keeps the world pose and would
		// otherwise change these local values.
		newGameObj.transform.localPosition = prefabData.transform.localPosition;
		newGameObj.transform.localScale = prefabData.transform.localScale;

		return newGameObj;
	}

	public GameObject InstantiateNewItemObject (String gameobjectName, GameObject parentObj)
	{
		return InstantiateGameObject (this.GetItemPrefabData (), gameobjectName, parentObj);
	}

	public GameObject InstantiateNewItemObject (String gameobjectName, GameObject parentObj, GlobalInfoHolderScript globalInfoHolderScript)
	{
		GameObject newItemObj = InstantiateGameObject (this.GetItemPrefabData (), gameobjectName, parentObj);

		// The item prefab's root must carry a UIDragCamera, or the next line throws.
		UIDragCamera rootItemDragCamera = newItemObj.GetComponent<UIDragCamera> ();
		rootItemDragCamera.draggableCamera = globalInfoHolderScript.GetDraggableCameraScript ();

		// Inactive children are included, and each UIImageButton object gets a UIDragCamera so
		// drags starting on a button still move the camera.
		foreach (Component component in newItemObj.GetComponentsInChildren(typeof(UIImageButton), true))
		{
			UIDragCamera dragCamera = component.gameObject.AddComponent<UIDragCamera> ();
			dragCamera.draggableCamera = globalInfoHolderScript.GetDraggableCameraScript ();
		}

		return newItemObj;
	}
}
