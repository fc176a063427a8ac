/*
 * Fills three fixed rows of the mission panel from the active missions, on Start and again
 * whenever an OnPauseGame broadcast arrives. initValue first has MissionModelCal refresh the
 * active list and StatisticModel save missions, then copies each mission's two text lines, coin
 * and xp rewards and completion tick into the row matching its index.
 */
using UnityEngine;

public class MissionMenu : MonoBehaviour {
	
	protected bool paused = false;
	public UILabel line1_1;
	public UILabel line2_1;
	public tk2dTextMesh coinNum_1;
	public tk2dTextMesh starNum_1;
	public tk2dSprite checkBox_1_On;
	public tk2dSprite checkBox_1_Off;
	
	public UILabel line1_2;
	public UILabel line2_2;
	public tk2dTextMesh coinNum_2;
	public tk2dTextMesh starNum_2;
	public tk2dSprite checkBox_2_On;
	public tk2dSprite checkBox_2_Off;
	
	public UILabel line1_3;
	public UILabel line2_3;
	public tk2dTextMesh coinNum_3;
	public tk2dTextMesh starNum_3;
	public tk2dSprite checkBox_3_On;
	public tk2dSprite checkBox_3_Off;

	// Use this for initialization
	void Start () {
		initValue();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void OnPauseGame(){
		paused = true;
		initValue();
	}
	private void OnResumeGame(){
		paused = false;
	}
	private void initValue(){
		MissionModelCal.INSTANCE.FindOrUpdateActiveMissionNamesAndStatus();
		StatisticModel.INSTANCE.SaveMissionToSDCard();
		// Only indexes 0 to 2 have rows, so later missions are ignored; with fewer than three, the
		// unused rows keep what they showed before.
		for (int i = 0; i < MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus().Count; i++) {
			MissionInfo missionInfo = MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[i];
			// 1-st
			if (i == 0) {
				line1_1.text = missionInfo.firstLine;
				line2_1.text = missionInfo.secondLine;
				coinNum_1.text = missionInfo.coins.ToString();
				// A tk2dTextMesh draws new text only after Commit.
				coinNum_1.Commit();
				starNum_1.text = missionInfo.xp.ToString();
				starNum_1.Commit();
				
				// Both renderers are set, so a row shows the ticked box or the empty one, never
				// both.
				if (missionInfo.status) {
					checkBox_1_On.renderer.enabled = true;
					checkBox_1_Off.renderer.enabled = false;
				}else{
					checkBox_1_On.renderer.enabled = false;
					checkBox_1_Off.renderer.enabled = true;
				}
				
			} else if (i == 1) {
				line1_2.text = missionInfo.firstLine;
				line2_2.text = missionInfo.secondLine;
				coinNum_2.text = missionInfo.coins.ToString();
				coinNum_2.Commit();
				starNum_2.text = missionInfo.xp.ToString();
				starNum_2.Commit();
				
				if (missionInfo.status) {
					checkBox_2_On.renderer.enabled = true;
					checkBox_2_Off.renderer.enabled = false;
				}else{
					checkBox_2_On.renderer.enabled = false;
					checkBox_2_Off.renderer.enabled = true;
				}
			
			} else if (i == 2) {
				line1_3.text = missionInfo.firstLine;
				line2_3.text = missionInfo.secondLine;
				coinNum_3.text = missionInfo.coins.ToString();
				coinNum_3.Commit();
				starNum_3.text = missionInfo.xp.ToString();
				starNum_3.Commit();
			
				if (missionInfo.status) {
					checkBox_3_On.renderer.enabled = true;
					checkBox_3_Off.renderer.enabled = false;
				}else{
					checkBox_3_On.renderer.enabled = false;
					checkBox_3_Off.renderer.enabled = true;
				}
			}
		}
	}
}
