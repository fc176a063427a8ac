/*
 * Scales local x and y once at start by screen size over 1024x600, then removes the component;
 * e.g. 1280x800 multiplies x by 1.25.
 */
using UnityEngine;

public class AutoScaleBasedOnRes1024x600 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float xScale = Screen.width * 1.0f / 1024;
		float yScale = Screen.height * 1.0f / 600;
		Vector3 currentLocalScale = gameObject.transform.localScale;
		currentLocalScale.x *= xScale;
		currentLocalScale.y *= yScale;
		gameObject.transform.localScale = currentLocalScale;
		Destroy(this);
	}
}
