/*
 * Turns on the attached TweenRotation and plays it forward whenever the object is enabled, and
 * turns it off when the object is disabled.
 */
using UnityEngine;

public class Rotate : MonoBehaviour{

	// Use this for initialization
	void OnEnable () {
		TweenRotation tween = gameObject.GetComponent<TweenRotation>();
		tween.enabled = true;
		tween.Play(true);
	}

	void OnDisable()
	{
		TweenRotation tween = gameObject.GetComponent<TweenRotation>();
		tween.enabled = false;	
	}
}
