using UnityEngine;

public class SetActiveByTweenAlpha : MonoBehaviour {
	private bool isActive = false;

	void OnEnable ()
	{
		// Needs a TweenAlpha on the same object. Each enable fades the object from 0 to 1.
		TweenAlpha item = gameObject.GetComponent<TweenAlpha>();
		item.enabled = true;
		item.from = 0.0f;
		item.to = 1.0f;
		item.Play(true);
	}
	
	void OnDisable ()
	{
		TweenAlpha item = gameObject.GetComponent<TweenAlpha>();
		item.enabled = true;
		item.from = 0.0f;
		item.to = 1.0f;
		item.Play(true);
	}
}
