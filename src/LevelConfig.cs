/*
 * Asset holding shop info arrays for chameleons, places and candies.
 */
using UnityEngine;

public class LevelConfig : ScriptableObject
{
	public ChameleonShopInfo[] ChameleonShopInfos;
	public PlaceShopInfo[] PlaceShopInfos;
	public CandyShopInfo[] CandyShopInfos;
}
