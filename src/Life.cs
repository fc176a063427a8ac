/*
 * Spins a life icon while its rigidbody uses gravity. Once the progress bar is touched, it turns
 * the colliders of the lost life icons into triggers. HitProgressBar's trigger sets the static hit
 * flag and this Update clears it, so whichever Life instance updates first that frame handles all
 * icons.
 */
using UnityEngine;

public class Life : MonoBehaviour {
	public float lifeSpeed;
	private const float firstAngular = 10;
	private float angularRotation;
	private const float position_MAX_Y = -850;
	private const float position_Z_padding = -100;
	private GameObject life1 = null;
	private GameObject life2 = null;
	private GameObject life3 = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(this.gameObject.rigidbody.useGravity) {
			// Life rotation
			float angularRotationDelta = Time.deltaTime * lifeSpeed;
			// The angle builds up at 10 × lifeSpeed degrees per second, so the spin carries on
			// from frame to frame.
			angularRotation += firstAngular * angularRotationDelta;
			this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, angularRotation);
		}

		if(HitProgressBar.isHitProgress) {
			life1 = GameObject.Find("Life1");
			life2 = GameObject.Find("Life2");
			life3 = GameObject.Find("Life3");
			
			// Lost lives count from Life1 upward. With 2 left, Life1 changes; with 1, Life1 and
			// Life2; with 0 or fewer, all three. With 3 left, nothing changes, but the flag is
			// still cleared.
			if(LifeManager.life == 2) {
				if(life1 != null) {
					life1.collider.isTrigger = true;
				}
			}else if(LifeManager.life == 1){		
				if(life1 != null) {
					life1.collider.isTrigger = true;
				}
				if(life2 != null) {
					life2.collider.isTrigger = true;
				}
			} else if(LifeManager.life <= 0) {
				if(life1 != null) {
					life1.collider.isTrigger = true;
				}
				if(life2 != null) {
					life2.collider.isTrigger = true;
				}
				if(life3 != null) {
					life3.collider.isTrigger = true;
				}
			}
			
			HitProgressBar.isHitProgress = false;
		}
	}
}
