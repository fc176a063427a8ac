/*
 * A spider drops through its CharacterController until SpiderObj's world y passes 50 below a
 * random destination y, then stops and rises at 500 until it is above that y. There it bounces its
 * body six times with shrinking amplitude, then shows the web and enables webHit for 2.6 seconds.
 * If Tongue.isHitWeb is not set, it counts a dodge, and then it climbs back at 500. The object is
 * destroyed five seconds after Start, whatever phase it is in.
 */
using UnityEngine;
using System.Collections;

public class Spider : MonoBehaviour
{
	private const float MAX_Y = 1030.309f;

	public tk2dSprite webLine;
	public tk2dSpriteAnimator webSpider;
	public tk2dSprite bodySpider;
	public GameObject SpiderObj;
	
	public GameObject webHit;
	private Web webScript;
	
	private Vector3 destination;
	private float speed;
	private float speedReflict;
	private float speedBack;
	private bool isDown;
	private bool isReflict;
	private bool isViber;
	
	public CharacterController controller;
	
	void Start()
	{
		Utility.SetActive(webHit, false);
		speed = 800;
		
		speedReflict = 0;
		speedBack = 0;
		
		isDown = true;
		isReflict = false;
		isViber = false;
		
		webSpider.renderer.enabled = false;
		
		// Destination y is MAX_Y minus 384 and 50 and up to 153.6 more, so it lies between about
		// 442.7 and 596.3.
		destination = new Vector3(SpiderObj.transform.localPosition.x, 
		                          
		                          MAX_Y - 384f
		                          	- Random.Range(0f, 1f) * 768f * 0.2f
		                          	- 50, 
		                          
		                          SpiderObj.transform.localPosition.z);	
		StartCoroutine(lifeCycle ());
	}
	
	/// <summary>
	/// Moves the spider and resets it to falling with a new destination; it does not restart
	/// lifeCycle.
	/// </summary>
	public void runSpiderAtPositionX(float positionX)
	{
		// Set Position AT X
		gameObject.transform.localPosition = new Vector3 (positionX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		
		Utility.SetActive (webHit, false);
		speed = 800;
		
		speedReflict = 0;
		speedBack = 0;
		
		isDown = true;
		isReflict = false;
		isViber = false;
		
		webSpider.renderer.enabled = false;
		
		destination = new Vector3(SpiderObj.transform.localPosition.x,
		                          
		                          MAX_Y - 384f
		                              - Random.Range(0f, 1f) * 768f * 0.2f
		                              - 50,
		                          
		                          SpiderObj.transform.localPosition.z);
	}
	
	void Update()
	{
		// Three moves are applied each frame: down at speed, and up at speedReflict and speedBack,
		// which are zero outside their phases.
		controller.Move(Vector3.down * speed * Time.deltaTime);
		controller.Move(Vector3.up * speedReflict * Time.deltaTime);
		controller.Move(Vector3.up * speedBack * Time.deltaTime);
		
		if(SpiderObj.transform.position.y < destination.y - 50 && isDown)
		{
			isDown = false;
			speed = 0;
		}
		
		// Runs in the same frame that the fall stops, so the rise starts at once.
		if(!isDown && !isReflict)
		{
			if(SpiderObj.transform.position.y < destination.y - 50)
			{
				isReflict = true;
				speedReflict = 500;
			}
		}
		
		// isViber makes the bounce start only once.
		if(SpiderObj.transform.position.y > destination.y && isReflict && !isViber)
		{
			isReflict = false;
			isViber = true;
			speedReflict = 0;
			StartCoroutine(animationSpider());
		}
	}
	
	IEnumerator animationSpider()
	{
		float amplitude = 30;
		// Six bounces with amplitudes 30, 25, 20, 15, 10 and 5, each moving the body up and back
		// down.
		for(int i = 0; i < 6; i++)
		{
			bodySpider.transform.localPosition = new Vector3(bodySpider.transform.localPosition.x,
			                                                 bodySpider.transform.localPosition.y + amplitude, 
			                                                 bodySpider.transform.localPosition.z);
			yield return new WaitForSeconds(0.05f);
			bodySpider.transform.localPosition = new Vector3(bodySpider.transform.localPosition.x,
			                                                 bodySpider.transform.localPosition.y - amplitude, 
			                                                 bodySpider.transform.localPosition.z);
			yield return new WaitForSeconds(0.05f);
			bodySpider.transform.localPosition = new Vector3(bodySpider.transform.localPosition.x,
			                                                 bodySpider.transform.localPosition.y,
			                                                 bodySpider.transform.localPosition.z);
			
			amplitude = amplitude - 5;
		}
		
		webSpider.renderer.enabled = true;
		Utility.SetActive(webHit, true);

		// Fetched after webHit is activated; its isHitWeb flag is read at the end.
		webScript = (Web) webHit.GetComponent("Web");

		webSpider.Play("Web");
		// Together with the next wait, the web stays active for 2.6 seconds.
		yield return new WaitForSeconds(0.6f);
		
		yield return new WaitForSeconds(2);

		Utility.SetActive(webHit, false);

		// The dodge check reads the static Tongue.isHitWeb, while the resume below reads this
		// web's own flag.
		if (!Tongue.isHitWeb) {
			// Add statistics
			StatisticModel.INSTANCE.AddAmount (1f, STCountType.COUNT_OBSTACLE_SPIDERS);
			GameManager.spiderDodPrf ++;
			DataBase.Instance.missionValue.DodgeSpider_5 += 1;
		}

		webSpider.renderer.enabled = false;
		
		// Climbs at 500 per second until lifeCycle destroys the object.
		speedBack = 500;
		
		if(webScript.isHitWeb)
		{
			Tongue.isResume = true;
		}
	}

	IEnumerator lifeCycle () {
		// Counted from Start; if this comes before the web phase ends, the object and its
		// coroutines go with it and no dodge is counted.
		yield return new WaitForSeconds (5f);
		Destroy (gameObject);
	}
} // class Spider
