/*
 * Holds the shared life count as static state and parks one heart icon in a fixed slot whenever a
 * flag asks for it. Start resets every static value, so a scene begins with three lives. Update
 * uses isDecreaseHeart once per request. The current count picks the icon found by name (Life1 for
 * 3, Life2 for 2, Life3 for 1), which is frozen on y, unrotated and placed; alternateLife records
 * that count.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {
	public GameObject life1, life2, life3;
	private static int mLife;
	public static bool life1IsAttack = false;
	public static bool life2IsAttack = false, life3IsAttack = false;
	public static int alternateLife;
	public const int LIFE_MAX = 3;
	public static bool isDecreaseHeart = false;
	
	// Use this for initialization
	void Start () {
		life = LIFE_MAX;
		isDecreaseHeart = false;
		life1IsAttack = false;
		life2IsAttack = false;
		life3IsAttack = false;
		alternateLife = LIFE_MAX;
	}

	// Update is called once per frame
	void Update () {
		// The flag is cleared first so that one request acts only once. A life count outside 1–3
		// moves nothing.
		if(isDecreaseHeart) {
			print ("what");
			isDecreaseHeart = false;
			
			if(life == 3) {
				// Needs an active object named Life1; GameObject.Find returns null when there is
				// none.
				life1 = GameObject.Find ("Life1");
				life1.rigidbody.useGravity = false;
				life1.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
				life1.transform.localRotation = Quaternion.Euler(0, 0, 0);				
				life1.transform.localPosition = new Vector3(-292.0037f, -48.90192f, 98);
				alternateLife = 3;			
			} else if(life == 2) {
				life2 = GameObject.Find ("Life2");
				life2.rigidbody.useGravity = false;
				life2.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
				life2.transform.localRotation = Quaternion.Euler(0, 0, 0);
				life2.transform.localPosition = new Vector3(-198.0815f, -48.90192f, 98);
				alternateLife = 2;
			} else if(life == 1) {
				life3 = GameObject.Find ("Life3");
				life3.rigidbody.useGravity = false;
				life3.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
				life3.transform.localRotation = Quaternion.Euler(0, 0, 0);
				life3.transform.localPosition = new Vector3(-111.12f, -48.90192f, 98);
				alternateLife = 1;
			}
		}
	}
	
	/// <summary>
	/// A plain wrapper over mLife with no clamping, so any value, including one below 0, is stored
	/// as given.
	/// </summary>
	public static int life {
		get {
			return mLife;
		}
		set {
			mLife = value;
		}
	}
}
