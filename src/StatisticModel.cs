using System;
using UnityEngine;

/// <summary>
/// Play statistics: one amount per count type and range. An added amount counts toward the
/// total, the current mission and the current round at once; the missions read and clear the
/// ranges. The amounts are kept in PlayerPrefs under "StatisticModel_" plus the count type and
/// range numbers, written by SaveMissionToSDCard and read when the singleton is made.
/// </summary>
public class StatisticModel
{
	private const string SAVE_KEY_PREFIX = "StatisticModel_";

	private float[,] mAmounts;

	#region Singleton
	private static StatisticModel mInstance = null;

	private StatisticModel()
	{
		mAmounts = new float[Enum.GetValues(typeof(STCountType)).Length, Enum.GetValues(typeof(STRangeType)).Length];
		LoadFromSDCard();
	}

	public static StatisticModel INSTANCE {
		get {
			if (mInstance == null) {
				mInstance = new StatisticModel();
			}
			return mInstance;
		}
	}
	#endregion

	public void AddAmount(float amount, STCountType countType)
	{
		mAmounts[(int)countType, (int)STRangeType.RANGE_TOTAL] += amount;
		mAmounts[(int)countType, (int)STRangeType.RANGE_MISSION_START] += amount;
		mAmounts[(int)countType, (int)STRangeType.RANGE_GAME_START] += amount;
	}

	public void ClearCountType(STCountType countType, STRangeType rangeType)
	{
		mAmounts[(int)countType, (int)rangeType] = 0;
	}

	public float GetAmountFromCountType(STCountType countType, STRangeType rangeType)
	{
		return mAmounts[(int)countType, (int)rangeType];
	}

	public void SaveMissionToSDCard()
	{
		for (int countType = 0; countType < mAmounts.GetLength(0); countType++) {
			for (int rangeType = 0; rangeType < mAmounts.GetLength(1); rangeType++) {
				PlayerPrefs.SetFloat(SaveKey(countType, rangeType), mAmounts[countType, rangeType]);
			}
		}
		PlayerPrefs.Save();
	}

	private void LoadFromSDCard()
	{
		for (int countType = 0; countType < mAmounts.GetLength(0); countType++) {
			for (int rangeType = 0; rangeType < mAmounts.GetLength(1); rangeType++) {
				mAmounts[countType, rangeType] = PlayerPrefs.GetFloat(SaveKey(countType, rangeType), 0f);
			}
		}
	}

	private static string SaveKey(int countType, int rangeType)
	{
		return SAVE_KEY_PREFIX + countType + "_" + rangeType;
	}
}
