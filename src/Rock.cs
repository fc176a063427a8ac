/*
 * Marks a spot where a rock will fall, either at a fixed x or following the hero's x every frame,
 * and plays its warning effects. After setup, genSmoke fades and grows two smoke sprites while
 * genStone drops four stones 0.3 seconds apart. It then hides the warning, spawns a BigRock at
 * this spot and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Rock : MonoBehaviour 
{
	public tk2dSprite smoke1;
	public tk2dSprite smoke2;
	public tk2dSprite warningSprite;
	

	public GameObject mStone;
	public GameObject bigRock;
	private float positionX_;

	private GameObject mHero;
	private bool followHero;

	public void rockAtPositionX(float positionX)
	{
		setInitialValuesWithPositionX (positionX, false);
	}
	

	public void rockFollowingHero()
	{
		setInitialValuesWithPositionX (0, true);
	}
	
	private void setInitialValuesWithPositionX(float positionX, bool pFollowHero)
	{
		followHero = pFollowHero;
		// Looked up by name at each setup; without a Hero, following mode keeps the current x.
		mHero = GameObject.Find ("Hero");
		
		if (!followHero) {
			transform.localPosition = new Vector3 (positionX, transform.localPosition.y, transform.localPosition.z);
		} else if (mHero != null) {
			transform.localPosition = new Vector3 (mHero.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		}


		// The smoke stays hidden until genSmoke shows it half a second later.
		smoke1.renderer.enabled = false;
		smoke2.renderer.enabled = false;
		StartCoroutine(genSmoke());
	}
	
	void Update ()
	{
		if (followHero && mHero != null) {
			transform.localPosition = new Vector3 (mHero.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		} 
	}

	IEnumerator genSmoke () {
		float alpha1 = 0.5f;
		float alpha2 = 0.8f;
		
		float scale1 = 10;
		float scale2 = 5;
		
		// Stones start at once and run alongside the smoke.
		StartCoroutine (genStone ());

		yield return new WaitForSeconds (0.5f);
		smoke1.renderer.enabled = true;
		smoke2.renderer.enabled = true;
		
		// Twenty steps take smoke1 from alpha 0.5 and scale 10 to 0.1 and 14, and smoke2 from 0.8
		// and 5 to 0.4 and 9, before both are made transparent.
		for (int i = 0; i < 20; i++) {
			alpha1 = alpha1 - 0.02f;
			alpha2 = alpha2 - 0.02f;
			
			scale1 = scale1 + 0.2f;
			scale2 = scale2 + 0.2f;
			
			yield return new WaitForSeconds (0.005f);
			smoke1.color = new Color (1, 1, 1, alpha1);
			smoke1.transform.localScale = new Vector3 (scale1, scale1, 1);
			
			smoke2.color = new Color (1, 1, 1, alpha2);
			smoke2.transform.localScale = new Vector3 (scale2, scale2, 1);
		}
		
		smoke1.color = new Color (1, 1, 1, 0);
		smoke2.color = new Color (1, 1, 1, 0);
	}
	
	IEnumerator genStone () {
		for (int i = 1; i < 5; i++) {
			// Each stone starts up to 30 units left or right of the rock's world x.
			Vector3 pos = new Vector3(transform.position.x + Random.Range(-1f, 1f) * 30, 
			                          transform.position.y, 
			                          transform.position.z);
			
			GameObject stoneObj = Instantiate(mStone, pos, 
			                                     Quaternion.identity) as GameObject;
			
			Stone stoneScript = (Stone) stoneObj.GetComponent("Stone");
			// Passes 1 to 4, which selects the sprites stone1 to stone4.
			stoneScript.loadMode(i);
			
			yield return new WaitForSeconds (0.3f);
		}
		
		// With the four 0.3-second waits, the big rock appears about 2.1 seconds after setup.
		yield return new WaitForSeconds (0.9f);
		warningSprite.renderer.enabled = false;
		
		Instantiate(bigRock, new Vector3(gameObject.transform.position.x, 
		                                 gameObject.transform.position.y, 
		                                 -97.2f), 
		            					 Quaternion.identity);
		
		// Destroying the object also ends any coroutine still running on it.
		Destroy (gameObject);
	}
} // class Rock
