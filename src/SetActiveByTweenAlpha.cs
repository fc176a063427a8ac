/*
 * Both enable and disable turn on the attached TweenAlpha and play it forward from alpha 0 to 1.
 * The isActive field is not read here.
 */
using UnityEngine;

public class SetActiveByTweenAlpha : MonoBehaviour {
	private bool isActive = false;

	void OnEnable ()
	{
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.enabled = true;
		tweenAlpha.from = 0.0f;
		tweenAlpha.to = 1.0f;
		tweenAlpha.Play(true);
	}
	
	void OnDisable ()
	{
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.enabled = true;
		tweenAlpha.from = 0.0f;
		tweenAlpha.to = 1.0f;
		tweenAlpha.Play(true);
	}
}
