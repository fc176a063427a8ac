/*
 * Supplies GameObjectCacher's HUD background camera to the base stretch class.
 */
using UnityEngine;

public class Tk2dHudBackgroundStretch : Tk2dBaseStretch
{
	protected override tk2dCamera GetTK2DCamera()
	{
		return GameObjectCacher.INSTANCE.HudBackgroundCamera;
	}
}
