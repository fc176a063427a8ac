// Stand-in for 2D Toolkit's camera (tk2dCamera). The game clips the progress bars by narrowing
// its viewport region (x, y, width, height in pixels). It is a field, as ProgressBar calls
// `viewportRegion.Set(...)` on it in place. Nothing is rendered.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public Vector4 viewportRegion;
}
