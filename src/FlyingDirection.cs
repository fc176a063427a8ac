using UnityEngine;

/// <summary>
/// Flying direction.
/// </summary>
public enum FlyingDirection
{
	/// <summary>
	/// FORWARD is 0, so an unset field means forward.
	/// </summary>
	FORWARD = 0,
	BACKWARD
}
