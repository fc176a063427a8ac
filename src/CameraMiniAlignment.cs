/*
 * On screens exactly 1920 wide, sets the width and height of both progress bar cameras' viewport
 * regions to 1920 by 1080 and keeps their x and y.
 */
using UnityEngine;

public class CameraMiniAlignment : MonoBehaviour {
	
	public tk2dCamera ProgressBarCamera;
	public tk2dCamera WhiteProgressBarCamera;
	
	
	// Use this for initialization
	void Start ()
	{
		if (Screen.width == 1920)
		{
			ReCalcViewportRegion(ProgressBarCamera);
			ReCalcViewportRegion(WhiteProgressBarCamera);
		}
	}
	
	private void ReCalcViewportRegion(tk2dCamera camera)
	{
		Vector4 viewport = camera.viewportRegion;
		viewport.z = 1920;
		viewport.w = 1080;
		camera.viewportRegion = viewport;	
	}
}
