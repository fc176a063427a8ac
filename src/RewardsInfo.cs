/*
 * Serializable reward amounts, with a separate random field beside coins, xp and diamonds.
 */
using System;

[Serializable]
public class RewardsInfo
{
	public int coins;
	public int coinsRandom;
	public int xp;
	public int xpRandom;
	public float diamonds;
	public float diamondsRandom;
	public int hearts;
}
