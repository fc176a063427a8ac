// Stand-in for NGUI's NGUITools helpers that the game calls.
using UnityEngine;

public static class NGUITools
{
	// Sends the message to every active object in the scene.
	public static void Broadcast(string funcName)
	{
		foreach (Object o in Object.FindObjectsOfType(typeof(GameObject)))
			((GameObject)o).SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
