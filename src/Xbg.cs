/*
 * After a 0.2 s hold, fades its sprite over ten steps of 0.05 and destroys itself, so alpha is
 * about 0.5 at the moment it is removed.
 */
using UnityEngine;
using System.Collections;

public class Xbg : MonoBehaviour {
	private const float timeStep = 0.01f;
	private const float DECREASE_TIME = 0.05f;
	private const int MAX_LOOP = 10;
	public tk2dSprite xBgSprite;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(lifeCycle());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator lifeCycle() {
		float alpha = 1;
		yield return new WaitForSeconds(0.2f);
		for(int i = 0; i < MAX_LOOP; i++) {
			alpha -= DECREASE_TIME;
			yield return new WaitForSeconds(timeStep);
			xBgSprite.color = new Color(1, 1, 1, alpha);
		}
		Destroy(this.gameObject);
	}
}
