/*
 * Slides this object along x by the device's tilt each frame, keeping it near ±50 and resetting y
 * and z to 0.
 */
using UnityEngine;

public class SenSorBackGround : MonoBehaviour {
	private const float thresHold = 50;
	private bool isOver;	
	
	void  Update (){
		// On crossing ±50 it snaps to the limit and sets isOver. The next frame takes the else
		// branch and applies tilt again, so a steady outward tilt alternates between stepping past
		// the limit and snapping back.
		if(this.gameObject.transform.localPosition.x > thresHold && !isOver) {
			isOver = true;
			this.gameObject.transform.localPosition = new Vector3(thresHold, 0, 0);			
		} else if(this.gameObject.transform.localPosition.x < -thresHold && !isOver) {
			isOver = true;
			this.gameObject.transform.localPosition = new Vector3(-thresHold, 0, 0);			
		} else {
			isOver = false;
			
			this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x 
																+ Input.acceleration.x, 0, 0);
		}
	}
}
