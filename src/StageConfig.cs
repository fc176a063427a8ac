/*
 * Asset of per-stage settings: each StageItem lists obstacles, star thresholds, candy sets, a
 * slow-motion rate, delay between sets and a countdown time string.
 */
using UnityEngine;
using System;

public class StageConfig : ScriptableObject {
	public StageItem[] StageConfigDatas;
}

[Serializable]
public class StageItem
{
    public System.Collections.Generic.List<ObstaclesTimeAttackMode> Obstacles;
    public System.Collections.Generic.List<int> Stars;
    public System.Collections.Generic.List<string> CandySetsInStage;
    public float slowMotionRate;
    public float delayBetweenSets;
	public string countdownTime;
}
