/*
 * Per-resolution placement tables for HUD, level-up and progress bar elements. Each subclass
 * passes AddSupport a width, a height and one or two vectors for every resolution it lists. The
 * classes list different sets of resolutions.
 */
using UnityEngine;

/// <summary>
/// Nine resolutions, from 800x480 to 1920x1080. Z is 0 throughout, and y is only ever 106 or 102.6.
/// </summary>
public class HUDClockAlignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(800, 480, new Vector3(-8f, 106f, 0f));
		AddSupport(854, 480, new Vector3(-52f, 106f, 0f));
		AddSupport(960, 540, new Vector3(-53.7f, 106f, 0f));
		AddSupport(1024, 552, new Vector3(-80.5f, 102.6f, 0f));
		AddSupport(1024, 600, new Vector3(-23.5f, 102.6f, 0f));
		AddSupport(1280, 720, new Vector3(-51f, 106f, 0f));
		AddSupport(1280, 768, new Vector3(-11f, 106f, 0f));
		AddSupport(1280, 800, new Vector3(-53f, 102.6f, 0f));
		AddSupport(1920, 1080, new Vector3(-51, 102.6f, 0f));
	}
}

/// <summary>
/// Same resolutions as the clock without 1024x600, so eight entries. 800x480 and 1280x800 share one
/// vector.
/// </summary>
public class HUDLevelAlignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(800, 480, new Vector3(-52f, 48.9f, 0f));
		AddSupport(854, 480, new Vector3(-55.2f, 50.6f, 0f));
		AddSupport(960, 540, new Vector3(-52.4f, 50.6f, 0f));
		AddSupport(1024, 552, new Vector3(-79.3f, 50.6f, 0f));
		AddSupport(1280, 720, new Vector3(-51f, 50.6f, 0f));
		AddSupport(1280, 768, new Vector3(-10.36f, 50.6f, 0f));
		AddSupport(1280, 800, new Vector3(-52f, 48.9f, 0f));
		AddSupport(1920, 1080, new Vector3(-50.2f, 50.6f, 0f));
	}
}

/// <summary>
/// Seven entries, without 800x480 and 1024x600. Only x varies; y stays 724.1 and z stays 3.010956.
/// </summary>
public class HUDLifeBar1Alignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(854, 480, new Vector3(-24.4f, 724.1f, 3.010956f));
		AddSupport(960, 540, new Vector3(-24.4f, 724.1f, 3.010956f));
		AddSupport(1024, 552, new Vector3(-54.09f, 724.1f, 3.010956f));
		AddSupport(1280, 720, new Vector3(-22.35f, 724.1f, 3.010956f));
		AddSupport(1280, 768, new Vector3(18f, 724.1f, 3.010956f));
		AddSupport(1280, 800, new Vector3(-25.9f, 724.1f, 3.010956f));
		AddSupport(1920, 1080, new Vector3(-23.1f, 724.1f, 3.010956f));
	}
}

/// <summary>
/// Eight entries, without 1024x600. Z stays 3.010956, and y varies only between 725 and 727.3.
/// </summary>
public class HUDLifeBar2Alignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(800, 480, new Vector3(961.4f, 727.1f, 3.010956f));
		AddSupport(854, 480, new Vector3(1009.6f, 727.1f, 3.010956f));
		AddSupport(960, 540, new Vector3(1004.5f, 725.9f, 3.010956f));
		AddSupport(1024, 552, new Vector3(1039.1f, 727.1f, 3.010956f));
		AddSupport(1280, 720, new Vector3(1005.09f, 727.3f, 3.010956f));
		AddSupport(1280, 768, new Vector3(977.35f, 727.3f, 3.010956f));
		AddSupport(1280, 800, new Vector3(1008.6f, 727.1f, 3.010956f));
		AddSupport(1920, 1080, new Vector3(1007.6f, 725f, 3.010956f));
	}
}

/// <summary>
/// Nine entries, each with a second vector. 1280x768 and 1280x800 are identical, and only 800x480
/// has 0 rather than 1 as the second vector's z.
/// </summary>
public class LevelUpBackgroundAlignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(800, 480, new Vector3(514.7f, 397.9f, 0f), new Vector3(2.05f, 3.4f, 0f));
		AddSupport(854, 480, new Vector3(514.37f, 377.8f, 0f), new Vector3(2.8f, 1.52f, 1f));
		AddSupport(960, 540, new Vector3(514.09f, 381.6f, 0f), new Vector3(2.67f, 1.55f, 1f));
		AddSupport(1024, 552, new Vector3(514.5f, 289.7448f, 0f), new Vector3(2.8f, 1.9f, 1f));
		AddSupport(1024, 600, new Vector3(514.5f, 376f, 0f), new Vector3(2.6f, 1.55f, 1f));
		AddSupport(1280, 720, new Vector3(514.5f, 372.7f, 0f), new Vector3(2.7f, 1.56f, 1f));
		AddSupport(1280, 768, new Vector3(512.96f, 374.9f, 0f), new Vector3(2.4f, 1.56f, 1f));
		AddSupport(1280, 800, new Vector3(512.96f, 374.9f, 0f), new Vector3(2.4f, 1.56f, 1f));
		AddSupport(1920, 1080, new Vector3(514.5f, 377.8f, 0f), new Vector3(2.67f, 1.55f, 1f));
	}
}

/// <summary>
/// Six entries with z fixed at -98.98904. 854x480 and 960x540 are identical, and only 1280x768 and
/// 1920x1080 pass a second vector.
/// </summary>
public class ProgressBarAreaAlignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(800, 480, new Vector3(176f, 54f, -98.98904f));
		AddSupport(854, 480, new Vector3(203f, 54f, -98.98904f));
		AddSupport(960, 540, new Vector3(203f, 54f, -98.98904f));
		AddSupport(1280, 768, new Vector3(270.6f, 61.77f, -98.98904f), new Vector3(1.2f, 1f, 1f));
		AddSupport(1280, 800, new Vector3(207f, 53f, -98.98904f));
		AddSupport(1920, 1080, new Vector3(368.2f, 88.9f, -98.98904f), new Vector3(1.7f, 1.15f, 1f));
	}
}

/// <summary>
/// Six entries. The first four share one vector, and only 1280x768 and 1920x1080 differ and pass a
/// second vector. No 1280x720 or 1280x800 entry is given.
/// </summary>
public class ProgressBarEmptyAlignment : BaseAlignmentOfAllResolutions
{
	protected override void OnScreenResolutionsSupported()
	{
		AddSupport(800, 480, new Vector3(1139f, 124.7458f, -96.98904f));
		AddSupport(854, 480, new Vector3(1139f, 124.7458f, -96.98904f));
		AddSupport(960, 540, new Vector3(1139f, 124.7458f, -96.98904f));
		AddSupport(1024, 552, new Vector3(1139f, 124.7458f, -96.98904f));
		AddSupport(1280, 768, new Vector3(1000f, 142.6f, -96.98904f), new Vector3(16f, 14f, 1f));
		AddSupport(1920, 1080, new Vector3(1689f, 198.6f, -96.98904f), new Vector3(22f, 24f, 1f));
	}
}
