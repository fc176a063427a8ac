/*
 * A flying spark with a random direction and spin that moves at up to 500 units per second on each
 * axis and destroys itself after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class Star : MonoBehaviour {
	private float directionX;
	private float directionY;
	private float argument;
	private float speed;
	private float timeCycle;
	public tk2dSprite star;

	// Use this for initialization
	void Start () {
		directionX = Random.Range(-1.0f, 1.0f);
		directionY = Random.Range(-1.0f, 1.0f);
		argument = Random.Range(-1.0f, 1.0f);
		speed = 500;
		timeCycle = 0.5f;
		
		StartCoroutine(lifeCycle());
	}
	
	// Update is called once per frame
	void Update () {
		// The direction components are not normalised, so diagonal speed can reach about 707 units
		// per second.
		transform.localPosition = new Vector3(transform.localPosition.x + (speed) * directionX * Time.deltaTime,
												transform.localPosition.y + (speed) * directionY * Time.deltaTime,
												transform.localPosition.z);
		// Spins about z by up to 500 degrees per second.
		transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, speed * argument * Time.deltaTime);
		// Alpha is recomputed from this frame's time rather than reduced step by step: about 0.83
		// at 60 fps. The sprite stays fairly opaque and its alpha shifts with the frame rate.
		star.color = new Color(1, 1, 1, 1 - 10 * Time.deltaTime);
	}
	
	IEnumerator lifeCycle() {
		yield return new WaitForSeconds(timeCycle);
		Destroy(this.gameObject);
	}
}
