/*
 * A ring whose x and y scale grow by 150 per second. It is destroyed after 0.4 s, having grown by
 * about 60.
 */
using UnityEngine;
using System.Collections;

public class DpadParticle : MonoBehaviour 
{
	public tk2dSprite ring;

	private float TIME_CYCLE;
	private float speed;
	
	public DpadParticle ()
	{
	}
	// Use this for initialization
	void Start () 
	{
		TIME_CYCLE = 0.4f;
		speed = 150;
		StartCoroutine(lifeCycle());	
	}
	
	// Update is called once per frame
	void Update () 
	{
		ring.transform.localScale = new Vector3(ring.transform.localScale.x + speed * Time.deltaTime, ring.transform.localScale.y + speed * Time.deltaTime, ring.transform.localScale.z);
	}
	
	IEnumerator lifeCycle()
	{
		yield return new WaitForSeconds(TIME_CYCLE);
		Destroy(this.gameObject);
	}
}
