/*
 * A floating bonus-time label. loadMode picks one of four sprites from the BonusTime mode and
 * starts the motion and lifeCycle. The label rises at 120 units per second, holds full opacity for
 * 1.5 s, fades over 20 steps and is destroyed. speedMove is 0 until loadMode, so Update moves
 * nothing before then; a pause destroys the label at once.
 */
using UnityEngine;
using System.Collections;

public class TimeMode : MonoBehaviour {
	public tk2dSprite timeModeSprite;
	private const float timeStep = 0.01f;
	private const float TIME_CYCLE = 1.5f;
	private const float SPEED_MOVE = 120;
	private const float DECREASE_TIME = 0.05f;
	private const int MAX_LOOP = 20;
	private const string SECOND_SPRITE_2 = "2seconds";
	private const string SECOND_SPRITE_3 = "3seconds";
	private const string SECOND_MINUS_SPRITE_2 = "2seconds-minus";
	private const string SECOND_MINUS_SPRITE_5 = "5seconds-minus";
	private Vector3 des;
	private float speedMove;
	
	// Update is called once per frame
	void Update () {
		transform.Translate(des* Time.deltaTime * speedMove);
	}
	
	public void loadMode(int mode) {
		// initial 
		des = new Vector3(Vector3.up.x, Vector3.up.y, -0.1f);
		speedMove = SPEED_MOVE;
		
		// set sprite
		if(mode == BonusTime.TIME_ATTACK) {
			timeModeSprite.SetSprite(SECOND_SPRITE_2);
		} else if(mode == BonusTime.HAPPY_HOUR) {
			timeModeSprite.SetSprite(SECOND_SPRITE_3);
		} else if(mode == BonusTime.TRAP_ATTACK) {
			timeModeSprite.SetSprite(SECOND_MINUS_SPRITE_2);
		} else if(mode == BonusTime.TRAP_HOUR) {
			timeModeSprite.SetSprite(SECOND_MINUS_SPRITE_5);
		}
		
		StartCoroutine(lifeCycle());
	}
	
	IEnumerator lifeCycle() {
		float alpha = 1;
		yield return new WaitForSeconds(TIME_CYCLE);
		for(int i = 0; i < MAX_LOOP; i++) {
			// Alpha is lowered before the wait but applied after it, so the first visible step is
			// 0.95 and the last is about 0.
			alpha -= DECREASE_TIME;
			yield return new WaitForSeconds(timeStep);
			timeModeSprite.color = new Color(1, 1, 1, alpha);
		}
		Destroy(this.gameObject);
	}
	
	// catch event when click pause
	void OnPauseGame () {
		Destroy(this.gameObject);
	}
}
