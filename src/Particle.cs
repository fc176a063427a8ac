/*
 * A burst effect. Start spawns 15 star copies scattered within ±25 units of this object and starts
 * a 0.4 s timer that destroys it. Meanwhile, Update grows the ring's x and y scale by 350 per
 * second.
 */
using UnityEngine;
using System.Collections;

public class Particle : MonoBehaviour {
	public tk2dSprite ring;
	public GameObject starObj;
	private float TIME_CYCLE;
	private float speed;
	
	// Use this for initialization
	void Start () {
		TIME_CYCLE = 0.4F;
		speed = 350;
		
		StartCoroutine(lifeCycle());
		
		for(int i = 0; i < 15; i++) {
			float randomX = Random.Range(-25.0f, 25.0f);
			float randomY = Random.Range(-25.0f, 25.0f);
			// Copies are created without a parent, so they are not removed when this object is
			// destroyed.
			Instantiate(starObj, new Vector3(this.transform.localPosition.x + randomX, this.transform.localPosition.y + randomY, this.transform.localPosition.z), Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update () {
		ring.transform.localScale = new Vector3(ring.transform.localScale.x + speed * Time.deltaTime, ring.transform.localScale.y + speed * Time.deltaTime, ring.transform.localScale.z);
	}
	
	IEnumerator lifeCycle() {
		yield return new WaitForSeconds(TIME_CYCLE);
		Destroy(this.gameObject);
	}
}
