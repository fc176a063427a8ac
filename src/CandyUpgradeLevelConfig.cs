/*
 * Serializable data holders: an asset of candy upgrade model lists, and a number-and-name pair.
 */
using UnityEngine;

[System.Serializable]
public class CandyUpgradeListV2
{
	public CandyUpgradeModel[] CandyUpgradeModels;
}

public class CandyUpgradeLevelConfig : ScriptableObject
{
	public CandyUpgradeListV2[] CandyUpgradeLevelConfigDatas;
}

[System.Serializable]
public class CountTypeModel
{
	public int number;
	public string countName;
}
