using UnityEngine;

/// <summary>
/// Obstacles time attack mode.
/// </summary>
[System.Serializable]
public class ObstaclesTimeAttackMode {

	/// <summary>
	/// The name of the type.
	/// </summary>
	public string setMode;
	/// <summary>
	/// The delay.
	/// </summary>
	public float timeDelay;
}
