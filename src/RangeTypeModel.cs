/*
 * Serializable data pair: a numeric count and the name of its range.
 */
using System;

[Serializable]
public class RangeTypeModel
{
    public int number;
    public string rangeName;
}
