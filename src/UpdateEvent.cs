using System;
using UnityEngine;

/// <summary>
/// Raises OnUpdateEvent once a frame for code that is not a behaviour of its own. Handlers may
/// remove or add themselves while it is raised; that takes effect from the next frame.
/// </summary>
public class UpdateEvent : MonoBehaviour
{
	public static event Action<GameObject> OnUpdateEvent;

	void Update()
	{
		// A delegate is immutable, so this copy keeps the handlers of this frame.
		Action<GameObject> handlers = OnUpdateEvent;
		if (handlers != null)
		{
			handlers(gameObject);
		}
	}
}
