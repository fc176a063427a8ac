/*
 * Slides the assigned sprite toward a point 100 units left of its start, easing out: each frame
 * covers deltaTime of the remaining distance, so at 60 fps about 63 units are crossed before the
 * object destroys itself after one second.
 */
using UnityEngine;
using System.Collections;

public class PreTransform : MonoBehaviour {
	private Vector3 destination;
	private const float speed = 1f;
	
	public tk2dSprite transformChemanleon;
	// Use this for initialization
	void Start () {
		destination = new Vector3(transformChemanleon.transform.localPosition.x - 100, transformChemanleon.transform.localPosition.y, transformChemanleon.transform.localPosition.z);
		StartCoroutine(lifeCycle());
	}
	
	// Update is called once per frame
	void Update () {
		transformChemanleon.transform.localPosition = Vector3.Lerp(transformChemanleon.transform.localPosition, destination, Time.deltaTime * speed);
	}
	
	IEnumerator lifeCycle() {
		yield return new WaitForSeconds(speed);
		Destroy(gameObject);
	}
}
