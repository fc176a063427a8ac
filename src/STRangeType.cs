using UnityEngine;

/// <summary>
/// Ranges are used mostly internally to differ counts from mission to mission and game play to game play,
/// but it can also be used for specific counts that need to be called differently.
/// Selecting the RANGE_TOTAL with a count will mean that there will never be a reset on the particular count,
/// while the range RANGE_MISSION_START will only last for the current mission until it is completed, and
/// RANGE_GAME_START will only last for the current game_play of the current mission.
/// </summary>
[System.Serializable]
public enum STRangeType
{
    /// <summary>
    /// RANGE_NONE is 0, the default of an unset field, so a count needs one of the other three set
    /// explicitly.
    /// </summary>
    RANGE_NONE, // USED INTERNALLY
    RANGE_TOTAL,
    RANGE_MISSION_START,
    RANGE_GAME_START
}
