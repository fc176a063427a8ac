/*
 * Plain data holder for a stage level and its two star values.
 */
using UnityEngine;

public class GameStateModel {
	
    public int stageLevel;
    public int starToUnlock;
	public float starForStage;


}
