/*
 * Shows a mission name that slides down at 100 units per second until its y drops to 520, then
 * stays there. It destroys itself 2.5 s after loadMode, or at once on pause.
 */
using UnityEngine;
using System.Collections;

public class Notification : MonoBehaviour {
	public tk2dTextMesh missionName;
	private float speed;
	
	// Update is called once per frame
	void Update () {
		// speed is 0 until loadMode, so nothing moves before then. The last frame's step can carry
		// y a little below 520.
		if(this.transform.localPosition.y > 520) {
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - Time.deltaTime * speed,   this.transform.localPosition.z);
		}
	}
	
	public void loadMode(string pMissionName) {
		missionName.text = pMissionName;
		missionName.Commit();

		speed = 100;		
		
		StartCoroutine(lifeCyle());
	}
	
	IEnumerator lifeCyle() {
		yield return new WaitForSeconds(2.5f);
		Destroy(this.gameObject);	
	}

	// catch event when click pause
	void OnPauseGame () {
		Destroy(this.gameObject); 
	}

}
