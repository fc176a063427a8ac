/*
 * Unity data assets keyed by name: BaseSerialableMap holds an array of items that derive from
 * BaseKeyItem and looks one up by KeyName. Two concrete maps cover candy sets and obstacle sets,
 * while CandyLevelConfig keeps a plain list of per-level tuning values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class BaseKeyItem
{
    public string KeyName;
}

[Serializable]
public class BaseLevelItem
{
    public int badCandies;
    public int bad1;
    public int bad2;
    public int life1;
    public float point1;
    public float point2;
    public float point5;
    public List<string> obstacleSets;
    public float jelly1;
    public int bluePower;
    public int purplePower;
    public int redPower;
    public int lifeCandies;
    public int pointCandies;
    public float powerCandies;
    public float candyFireDelay;
    public int experienceForNewLevel;
    public float slowMotionRate;
    public float obstacleFireDelay;
}

[Serializable]
public class CandySetMode : BaseKeyItem
{
    public CandySetItem[] Datas;
}

[Serializable]
public class ObstacleSetMode : BaseKeyItem
{
    public ObstacleSetItem[] Datas;
}

[Serializable]
public class LevelItem : BaseLevelItem
{
    
}

public class BaseSerialableMap<TItemType> : ScriptableObject where TItemType : BaseKeyItem
{
    public TItemType[] Items;
    public TItemType GetItem(string key)
    {
        // Linear scan in array order: the first item whose KeyName equals key is returned, so a
        // later duplicate is never reached, and no match gives null.
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].KeyName == key) return Items[i];
        }
        return null;
    }  
}

public class CandySetConfig : BaseSerialableMap<CandySetMode> { }
public class ObstacleSetsConfig : BaseSerialableMap<ObstacleSetMode> { }

public class CandyLevelConfig : ScriptableObject
{
    public List<LevelItem> LevelItems;
}
