using UnityEngine;

public class Rotate : MonoBehaviour{

	// Use this for initialization
	void OnEnable () {
		// Needs a TweenRotation on the same object. The tween restarts forward on each enable and
		// is disabled on disable.
		TweenRotation item = gameObject.GetComponent<TweenRotation>();
		item.enabled = true;
		item.Play(true);
	}

	void OnDisable()
	{
		TweenRotation item = gameObject.GetComponent<TweenRotation>();
		item.enabled = false;	
	}
}
