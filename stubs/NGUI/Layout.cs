// Stand-in for NGUI's list views: UITable and UIGrid (which lay out their children), the
// draggable list camera (UIDraggableCamera, UIDragCamera) and SpringPosition (the camera's
// spring-back). Nothing is measured or moved: a reposition only tells whoever waits for it.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public OnReposition onReposition;

	// Set to reposition once at the end of this frame.
	public bool repositionNow;

	// The table's items: its direct children, in order.
	public List<Transform> children
	{
		get
		{
			var list = new List<Transform>();
			foreach (Transform child in transform) list.Add(child);
			return list;
		}
	}

	public void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		if (onReposition != null) onReposition();
	}
}

public class UIGrid : MonoBehaviour
{
	public void Reposition()
	{
	}
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

public class SpringPosition : MonoBehaviour
{
}
