/*
 * Lets a subclass register a local position, and optionally a scale, for each exact screen size,
 * then applies the matching entry to this object in Awake. The table is built lazily: the first
 * GetAlignmentSet call creates the list and calls the subclass's OnScreenResolutionsSupported,
 * which fills it through AddSupport. Screen sizes without an entry leave the transform as it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class BaseAlignmentOfAllResolutions : MonoBehaviour
{
	/// <summary>
	/// Holds one position and writes it to the given object's local position; the V2 subclass also
	/// writes a scale.
	/// </summary>
	protected class AdjustedLocalTransform {
		private Vector3 mAdjustedLocalPos;
		public AdjustedLocalTransform (Vector3 adjustedLocalPos)
		{
			mAdjustedLocalPos = adjustedLocalPos;
		}
		
		public virtual void ConstructForGameObject(GameObject gameobj) {
			gameobj.transform.localPosition = mAdjustedLocalPos;
		}
	}
	
	protected class AdjustedLocalTransformV2 : AdjustedLocalTransform {
		private Vector3 mAdjustedLocalScale;
		public AdjustedLocalTransformV2 (Vector3 adjustedLocalPos, Vector3 adjustedLocalScale)
			: base(adjustedLocalPos)
		{
			mAdjustedLocalScale = adjustedLocalScale;
		}
		
		public override void ConstructForGameObject(GameObject gameobj) {
			base.ConstructForGameObject(gameobj);
			gameobj.transform.localScale = mAdjustedLocalScale;
		}
		
	}
	
	private SortedList<string, AdjustedLocalTransform> mAlignmentSet;
	
	protected abstract void OnScreenResolutionsSupported();
	
	protected SortedList<string, AdjustedLocalTransform> GetAlignmentSet()
	{
		if (mAlignmentSet == null) {
			mAlignmentSet = new SortedList<string, AdjustedLocalTransform>();
			OnScreenResolutionsSupported ();
		}
		return mAlignmentSet;
	}
	
	
	private string GetKey(int screenWidth, int screenHeight)
	{
		// Keys look like "1024x600", so only an exact width and height pair matches.
		return screenWidth + "x" + screenHeight;
	}
	
	protected void AddSupport(int screenWidth, int screenHeight, Vector3 adjustedLocalPosition)
	{
		// Works only while GetAlignmentSet is filling the table, since mAlignmentSet exists from
		// then on; SortedList.Add throws if the same size is registered twice.
		mAlignmentSet.Add (GetKey (screenWidth, screenHeight), new AdjustedLocalTransform(adjustedLocalPosition));
	}
	
	/// <summary>
	/// Adds the support. This method should be called if you need to adjust the scale
	/// scale : the scaling factor based on original scale
	/// Ex: 1.0f would be 100%, 1.5 will be 150%
	/// </summary>
	protected void AddSupport(int screenWidth, int screenHeight, Vector3 adjustedLocalPosition, Vector3 adjustedLocalScale)
	{
		// The scale is stored as given and later assigned directly to localScale.
		mAlignmentSet.Add (GetKey (screenWidth, screenHeight), 
			new AdjustedLocalTransformV2(adjustedLocalPosition, adjustedLocalScale));
	}
	
	void Awake ()
	{
		string resolutionKey = GetKey (Screen.width, Screen.height);
		// The first call here builds the table, so registration happens during Awake.
		if (GetAlignmentSet().ContainsKey(resolutionKey)) {
			GetAlignmentSet()[resolutionKey].ConstructForGameObject (gameObject);
		}
	}

}
