using System;

/// <summary>
/// Serialized by Unity; defaults describe a candy count with no range set.
/// </summary>
[Serializable]
public class STCountItem {
	public STCountType countType = STCountType.COUNT_CANDIES;
	public STRangeType rangeType = STRangeType.RANGE_NONE;
	public float amount = 0;
}
