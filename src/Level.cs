/*
 * Plays a pooled "LEVEL n" banner. loadMode writes the digits, hides every letter and starts two
 * coroutines that run side by side. startAnimation pops the letters and digits in one after
 * another, then grows and fades each one until it is hidden. lifeCycle hands the object to
 * DestroyOrPutOnPool after two seconds, and a pause event does the same at once.
 */
using UnityEngine;
using System.Collections;

public class Level : PooledGameObjectScript {
	public tk2dTextMesh num1, num2;
	public tk2dSprite letter_L1, letter_E1, letter_V, letter_E2, letter_L2;
	public GameObject bg;
	private int mLevel;
	private const float DELAY_ANIMATION = 0.05f;
	private const float DECREASE_ALPHA = 0.05f;
	private const float TIME_LIFE_CYCLE = 2f;
	private const int MAX_LOOP = 5;
	
	// Update is called once per frame
	protected override void OnUpdate () {
	}
	
	protected override void OnGameObjectReused () {}
	protected override void OnGamObjectPutOnPool () {}
	
	public void loadMode(int pLevel) {
		mLevel = pLevel;
		bg.SetActive(true);
		num1.gameObject.SetActive(false);
		num2.gameObject.SetActive(false);
		// Levels below 10 use only num1. From 10 up, num1 takes pLevel / 10 and num2 the units;
		// for example, 23 gives "2" and "3". num2 is shown later only when mLevel >= 10.
		if(pLevel < 10) {
			num1.text = (pLevel % 10).ToString();
			num1.Commit();
		} else {
			num1.text = (pLevel / 10).ToString();
			num1.Commit();
			
			num2.text = (pLevel % 10).ToString();
			num2.Commit();
		}
		
		// Letters start hidden, and each is made visible only by its own shrink coroutine.
		letter_L1.gameObject.SetActive(false);
		letter_E1.gameObject.SetActive(false);
		letter_V.gameObject.SetActive(false);
		letter_E2.gameObject.SetActive(false);
		letter_L2.gameObject.SetActive(false);
		
		// Steps are staggered by 0.05 s. The last grow starts about 0.55 s in, or 0.65 s for
		// two-digit levels, well inside the 2 s life cycle.
		StartCoroutine(startAnimation());
		StartCoroutine(lifeCycle());
	}
	
	IEnumerator startAnimation() {
		// small scale letter
		StartCoroutine(smallScaleLetterAnimation(letter_L1));		
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(smallScaleLetterAnimation(letter_E1));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(smallScaleLetterAnimation(letter_V));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(smallScaleLetterAnimation(letter_E2));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		// The background goes away after four 0.05 s steps, about 0.2 s after loadMode, just
		// before the last letter appears.
		bg.SetActive(false);
		StartCoroutine(smallScaleLetterAnimation(letter_L2));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		
		StartCoroutine(smallScaleNumberAnimation(num1));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		
		if(mLevel >= 10) {
			StartCoroutine(smallScaleNumberAnimation(num2));
			yield return new WaitForSeconds(DELAY_ANIMATION);
		}
		
		StartCoroutine(bigScaleLetterAnimation(letter_L1));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(bigScaleLetterAnimation(letter_E1));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(bigScaleLetterAnimation(letter_V));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(bigScaleLetterAnimation(letter_E2));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(bigScaleLetterAnimation(letter_L2));
		yield return new WaitForSeconds(DELAY_ANIMATION);
		StartCoroutine(bigScaleNumberAnimation(num1));
		if(mLevel >= 10) {
			yield return new WaitForSeconds(DELAY_ANIMATION);
			StartCoroutine(bigScaleNumberAnimation(num2));
		}
	}
	
	/// <summary>
	/// Shrinks the letter from scale 35 to 30 in five steps, which is the scale the grow step
	/// starts from. Each 0.005 s wait lasts at least one frame, so the timing depends on the frame
	/// rate.
	/// </summary>
	IEnumerator smallScaleLetterAnimation(tk2dSprite letter) {
		float scale = 35;
		// The grow step left a reused letter at alpha 0.25.
		letter.color = new Color(1, 1, 1, 1);
		letter.gameObject.SetActive(true);
		for(int i = 0; i < MAX_LOOP; i++) {
			scale --;
			letter.transform.localScale = new Vector3(scale, scale, 1);
			yield return new WaitForSeconds(0.005f);
		}		
	}
	
	/// <summary>
	/// Digits shrink from 275 to 260 (five steps of 3), then grow from 250.
	/// </summary>
	IEnumerator smallScaleNumberAnimation(tk2dTextMesh number) {
		float scale = 275;
		number.color = new Color(1, 1, 1, 1);
		number.gameObject.SetActive(true);
		for(int i = 0; i < MAX_LOOP; i++) {
			scale -= 3;
			number.transform.localScale = new Vector3(scale, scale, 1);
			yield return new WaitForSeconds(0.005f);
		}		
	}
	
	/// <summary>
	/// Grows from 30 to 60 in 15 steps while alpha drops 0.05 per step to 0.25, then hides the
	/// sprite.
	/// </summary>
	IEnumerator bigScaleLetterAnimation(tk2dSprite letter) {
		float scale = 30;
		float alpha = 1;
		for(int i = 0; i < 15; i++) {
			scale += 2;
			letter.transform.localScale = new Vector3(scale, scale, 1);
			alpha -= DECREASE_ALPHA;
			letter.color = new Color(1, 1, 1, alpha);
			yield return new WaitForSeconds(0.005f);
		}
		letter.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same pattern for digits: the scale goes from 250 to 430 (15 × 12), alpha ends at 0.25, and
	/// the mesh is hidden.
	/// </summary>
	IEnumerator bigScaleNumberAnimation(tk2dTextMesh number) {
		float scale = 250;
		float alpha = 1;
		for(int i = 0; i < 15; i++) {
			scale += 12;
			number.transform.localScale = new Vector3(scale, scale, 1);
			alpha -= DECREASE_ALPHA;
			number.color = new Color(1, 1, 1, alpha);
			yield return new WaitForSeconds(0.005f);
		}
		number.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Ends the banner two seconds after loadMode.
	/// </summary>
	IEnumerator lifeCycle(){
		yield return new WaitForSeconds(TIME_LIFE_CYCLE);
		DestroyOrPutOnPool ();
	}

	// catch event when click pause
	void OnPauseGame () {
		// A pause ends the banner at once instead of waiting out the life cycle.
		DestroyOrPutOnPool ();
	}

}
