/*
 * Singleton that fills the shared mission tables from a MissionConfig asset instead of XML. The
 * first INSTANCE access loads Resources path GameAssets/MissionConfig and copies its game-start
 * and mission-start amounts and its reward list into the inherited fields.
 */
using System;
using UnityEngine;

public class MissionDataV2 : BaseMissionData
{
	private MissionDataV2 ()
	{
		LoadData ();
	}

	private static MissionDataV2 mInstance = null;
	private static UnityEngine.Object mLockObject = new UnityEngine.Object ();

	public static MissionDataV2 INSTANCE {
		get {
			if (mInstance == null) {
				lock (mLockObject) {
					if (mInstance == null) {
						mInstance = new MissionDataV2 ();
					}
				}
			}
			return mInstance;
		}
	}

	private void LoadData ()
	{
		MissionConfig missionConfig = Resources.Load ("GameAssets/MissionConfig") as MissionConfig;
		mGameStartMissionAmount = missionConfig.GameStartMissionAmount;
		mMissionStartMissionAmount = missionConfig.MissionStartMissionAmount;
		mRewardInfoList = missionConfig.RewardInfos;
	}
}
