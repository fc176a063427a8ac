/*
 * Keys naming the two cached game objects, HERO and DPAD.
 */
using UnityEngine;

public enum CachedGameObjectName
{
	HERO, DPAD
}
