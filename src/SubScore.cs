/*
 * A score popup that holds full size for one second, then shrinks from scale 1 by 0.05 per step
 * over 20 steps and destroys itself. A pause destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class SubScore : MonoBehaviour {
	private const float timeStep = 0.01f;
	private const float TIME_CYCLE = 1f;
	private const float SPEED_MOVE = 120;
	private const float DECREASE_TIME = 0.05f;
	public tk2dSprite scoreSprite, subSprite;
	private const int MAX_LOOP = 20;
	
	// Use this for initialization
	void Start () {		
		StartCoroutine(lifeCycle());
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator lifeCycle() {
		float scale = 1;
		yield return new WaitForSeconds(TIME_CYCLE);
		for(int i = 0; i < MAX_LOOP; i++) {
			yield return new WaitForSeconds(timeStep);
			// Twenty steps of 0.05 bring the scale to about 0 just before Destroy. Each 0.01 s
			// wait lasts at least a frame, so the shrink takes roughly 20 frames.
			scale -= DECREASE_TIME;
			this.transform.localScale = new Vector3(scale, scale, scale);			
		}
		Destroy(this.gameObject);
	}

	// catch event when click pause
	void OnPauseGame () {
		Destroy(this.gameObject);
	}

}
