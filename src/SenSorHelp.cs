/*
 * Rocks its object about the z axis between roughly -20 and +20 degrees. On pause or resume it
 * sets the global time scale to 0 or 1, which freezes or restarts the swing because Time.deltaTime
 * becomes zero.
 */
using UnityEngine;

public class SenSorHelp : MonoBehaviour {

	private const float SPEED = 50f;
	private const float MAX_ANGULAR = 20f;

	public GameObject helpSpr;

	private float angularRotation;
	private float speed;

	protected bool paused = false; 
	// Use this for initialization
	void Start () {
		angularRotation = 0;
		speed = SPEED;
	}
	
	// Update is called once per frame
	void Update () {

		// Swings SPEED degrees per second.
		angularRotation += speed * Time.deltaTime;
		gameObject.transform.localRotation = Quaternion.Euler(0, 0, angularRotation);
		
		// The bounds are checked after the move, so a frame can overshoot: at 60 fps each step is
		// about 0.83 degrees.
		if(angularRotation >= MAX_ANGULAR)
		{
			speed = -SPEED;
		}
		else if(angularRotation <= -MAX_ANGULAR)
		{
			speed = SPEED;
		}
	}

	void OnPauseGame(){
		paused = true;
		Time.timeScale = 0.0f;
	}

	void OnResumeGame(){
		paused = false;
		Time.timeScale = 1.0f;
	}
}
