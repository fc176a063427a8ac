using UnityEngine;

public class ResetLocalPosition : MonoBehaviour {
	// Use this for initialization
	void Start()
	{
		// Runs once at start and places the object at its parent's origin with z at −2.
		gameObject.transform.localPosition = new Vector3 (0, 0, -2);
	}

	// Update is called once per frame
	void Update () {	
	}
}
