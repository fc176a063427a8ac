/*
 * Kinds of flying pickup animation: coin, diamond or heart, numbered from 0.
 */
using UnityEngine;

public enum FlyingAnimationType
{
	COIN = 0,
	DIAMOND,
	HEART
}
