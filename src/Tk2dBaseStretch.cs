using UnityEngine;

/// <summary>
/// Stretches its object to the share of the screen that a 2D Toolkit camera shows: an object laid
/// out for the full screen is scaled by the camera's viewport region (x, y, width, height in
/// pixels) over the screen size. A region of zero size means the camera shows the whole screen.
/// </summary>
public class Tk2dBaseStretch : MonoBehaviour
{
	protected virtual tk2dCamera GetTK2DCamera()
	{
		return FindObjectOfType(typeof(tk2dCamera)) as tk2dCamera;
	}

	void Start()
	{
		tk2dCamera tk2dCam = GetTK2DCamera();
		if (tk2dCam == null)
		{
			return;
		}

		Vector4 region = tk2dCam.viewportRegion;
		float width = region.z > 0 ? region.z : Screen.width;
		float height = region.w > 0 ? region.w : Screen.height;

		Vector3 localScale = transform.localScale;
		localScale.x *= width / Screen.width;
		localScale.y *= height / Screen.height;
		transform.localScale = localScale;
	}
}
