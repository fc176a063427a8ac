using UnityEngine;

/// <summary>
/// Flying animation's type.(0 ~ 3)
/// </summary>
public enum FlyingType
{
	/// <summary>
	/// A member added at the end goes past the 0 to 3 range stated above.
	/// </summary>
	FLYING_HEART = 0,
	FLYING_COIN,
	FLYING_DIAMOND,
	FLYING_STAR
}
