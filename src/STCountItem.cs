using System;

/// <summary>
/// Serialized by Unity; defaults describe "candy count less than 0".
/// </summary>
[Serializable]
public class STCountItem {
	public STCountType countType = STCountType.CANDY;
	public STRangeType rangeType = STRangeType.LESS_THAN;
	public float amount = 0;
}
