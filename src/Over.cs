/*
 * Spawns a thin bar at a random x, turned 90°, and eases it toward a point 2000 units above its
 * start. It destroys itself once y passes 1280.
 */
using UnityEngine;

public class Over : MonoBehaviour {
	private float speed;
	private Vector3 des;

	// Use this for initialization
	void Start () {
		speed = 2;
		
		this.gameObject.transform.localPosition = new Vector3(Random.Range(80.55414f, 1043), -76.61841f, -2);
		this.gameObject.transform.localScale = new Vector3(Random.Range(3f, 10f) , 250 * 0.1f, 1);
		this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 90);
		des = new Vector3(this.transform.localPosition.x ,this.transform.localPosition.y + 2000, -2);
	}
	
	// Update is called once per frame
	void Update () {
		if(this.gameObject.transform.localPosition.y > 1280) {
			Destroy(this.gameObject);
		}
		
		// Each frame covers deltaTime × 2 of the remaining gap, about 3% at 60 fps, so the bar
		// slows as it rises. It passes 1280 long before reaching its target near y 1923.
		this.gameObject.transform.localPosition = Vector3.Lerp(this.gameObject.transform.localPosition, des, Time.deltaTime *speed);
	}
}
