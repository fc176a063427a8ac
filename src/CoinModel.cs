/*
 * Static singleton that holds the current level's coin count and computes a random coin bonus for
 * the gold skin. INSTANCE uses double-checked locking so only one instance is created.
 */
using UnityEngine;
public class CoinModel
{
	private int coinsInLevel = 0;
	public CoinModel ()
	{

	}

	private static CoinModel mInstance = null;
	private static object mLockObject = new object ();

	public static CoinModel INSTANCE {
		get {
			if (mInstance == null) {
				lock (mLockObject) {
					if (mInstance == null) {
						mInstance = new CoinModel ();
					}
				}
			}
			return mInstance;
		}
	}

	public float GetSkinCoinBonusPercent ()
	{
		if (GameManager.modeGame == 1 && LevelExpCalculator.INSTANCE.SelectedSkin().Equals("gold")) {
			// The 0 to 1 random value is scaled to a bonus between 0.4 and 1.2; for example, 0.5
			// gives 0.8. Any other mode or skin gets 0.
			return 0.4f + Random.Range (0, 1.0f) * 0.8f;
		} else {
			return 0;
		}
	}

	private  void AddCoinsInLevel (int moreCoins)
	{
		SetCoinsInLevel (coinsInLevel + moreCoins);
	}

	private  void ResetCoinsInLevel ()
	{
		coinsInLevel = 0;
	}

	public  int GetCoinsInLevel ()
	{
		return coinsInLevel;
	}

	public void SetCoinsInLevel (int coins)
	{
		coinsInLevel = coins;
	}

}
