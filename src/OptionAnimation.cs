/*
 * Holds a coroutine that pulses a sprite's x and y scale in four phases: 1.01, then 0.99, then
 * 0.995, then 1.005. Each phase writes the same absolute scale ten times, with a 0.01-second wait
 * before each write, so the scale jumps once per phase instead of growing step by step.
 */
using UnityEngine;
using System.Collections;

public class OptionAnimation : MonoBehaviour {
	private const int MAX_LOOP = 10;
	private const float DELAY = 0.01f;

	private const float BIG_STEP = 0.01f;
	private const float SMALL_STEP = 0.005f;
	public UISprite optionBackground;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator scaleAnimation (UISprite sprite)
	{
		float baseScale = 1.0f;
		for(int i =0 ;i < MAX_LOOP;i++)
		{
			yield return new WaitForSeconds(DELAY);
			sprite.transform.localScale = new Vector3(baseScale+BIG_STEP,baseScale+BIG_STEP,1);
		}
		for(int i =0 ;i < MAX_LOOP;i++)
		{
			yield return new WaitForSeconds(DELAY);
			sprite.transform.localScale = new Vector3(baseScale-BIG_STEP,baseScale-BIG_STEP,1);
		}
		for(int i =0 ;i < MAX_LOOP;i++)
		{
			yield return new WaitForSeconds(DELAY);
			sprite.transform.localScale = new Vector3(baseScale-SMALL_STEP,baseScale-SMALL_STEP,1);
		}
		// The last phase leaves the sprite at 1.005 rather than the starting scale of 1.
		for(int i =0 ;i < MAX_LOOP;i++)
		{
			yield return new WaitForSeconds(DELAY);
			sprite.transform.localScale = new Vector3(baseScale+SMALL_STEP,baseScale+SMALL_STEP,1);
		}
	}
}
