/*
 * Four categories of unlock: LEVEL_UP, CANDY, MELEON and PLACE.
 */
using UnityEngine;

public enum UnlockType
{
    LEVEL_UP,
    CANDY,
    MELEON,
    PLACE
}
