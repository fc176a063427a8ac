/*
 * Registers this label's local position for eleven screen sizes. In Start it raises the label's y
 * to 750.2 when the player's language ID equals the last index of LANGUAGE_NAMES.
 */
using UnityEngine;

public class BestLabelAlignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported ()
	{
		AddSupport (480, 320, new Vector3(-60, 741, 0));
		AddSupport (800, 480, new Vector3(-122.2f, 741, 0));
		AddSupport (854, 480, new Vector3(-136.26f, 746, 0));
		AddSupport (960, 540, new Vector3(-134.5f, 742.2f, 0));
		AddSupport (960, 640, new Vector3(-135.98f, 749.6f, 0));
		AddSupport (1024, 552, new Vector3(-198, 741, 0));
		AddSupport (1024, 600, new Vector3(-198, 741, 0));
		AddSupport (1280, 720, new Vector3(-140.38f, 741, 0));
		AddSupport (1280, 768, new Vector3(-140.38f, 741, 0));
		AddSupport (1280, 800, new Vector3(-140.38f, 741, 0));
		AddSupport (1920, 1080, new Vector3(-100, 741, 0));
	}

	void Start()
	{
		// Start runs after the base Awake has placed the label, so for that language this y
		// replaces the table's y and keeps its x.
		if (UniversalBarManager.INSTANCE.LANGUAGE_NAMES.Length -1 == PlayerInfo.INSTANCE.LanguageID)
		{
			Vector3 newPos = gameObject.transform.localPosition;
			newPos.y = 750.2f;
			gameObject.transform.localPosition = newPos;
		}
	} 
}
