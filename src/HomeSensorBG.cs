/*
 * Each frame, moves the object horizontally by the device's tilt x, bounded at plus or minus 50
 * local units.
 */
using UnityEngine;



public class HomeSensorBG : MonoBehaviour {
	
	bool isOver;
	
	float thresHold = 50f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 direction = Vector3.zero;
		direction.x = Input.acceleration.x;
		
		// Reaching a bound snaps the object to it and sets isOver; the next frame clears isOver
		// and applies tilt again, so the bounds are enforced every other frame.
		if(transform.localPosition.x >= thresHold && !isOver)
		{
			isOver = true;
			transform.localPosition = new Vector3(thresHold, transform.localPosition.y , transform.localPosition.z);
		}
		else if(transform.localPosition.x <= -thresHold && !isOver)
		{
			isOver = true;
			transform.localPosition = new Vector3(-thresHold, transform.localPosition.y , transform.localPosition.z);
		}
		else
		{
			isOver = false;
			transform.localPosition = new Vector3(transform.localPosition.x + direction.x , transform.localPosition.y , transform.localPosition.z);
		}
	}
}
