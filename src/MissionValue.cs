/*
 * Value type bundling mission progress counters and done flags, an activity point total and a list
 * of bools. As a struct it is copied on assignment, though the copy shares the same boolList.
 */
using UnityEngine;
using System.Collections.Generic;

public struct MissionValue
{
    public byte HundredCandys;
    public bool FifteenCombo;
    public byte DoubleMealFiveTime;
    public bool TripleMealOnce;
    public byte run_A_Hundred_metter;
    public byte TongueOut_200;
    public byte Losing_10_Heart;
    public byte DodgePiranha_10;
    public byte DodgeSpider_5;
    public byte DodgeStone_5;
    public byte EatLadyBug_5;
    public bool BuyDiamondOnce;
    public int activePoint;
    public List<bool> boolList; 
}
