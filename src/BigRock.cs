using UnityEngine;

/// <summary>
/// Falls straight down at a fixed speed and destroys itself below the bottom edge; a dodge counts
/// only if the hero was not hit.
/// </summary>
public class BigRock : MonoBehaviour
{

	private float speed;
	public GameObject xBgSprite;
	private bool missionHitRock;

	void Start()
	{
		speed = 1500;
		missionHitRock = false;
	}

	void Update()
	{
		if (!GameManager.paused) {

			float moveDistance = speed * Time.deltaTime;
			transform.Translate (Vector3.down * moveDistance, Space.World);

			// The mission and statistics counters run once, because the object is destroyed in the
			// same step.
			if (transform.localPosition.y < -30) {
				if (!missionHitRock) {
					GameManager.rockDodPrf++;
					DataBase.Instance.missionValue.DodgeStone_5 += 1;

					// Count stasitics
					StatisticModel.INSTANCE.AddAmount (5f, STCountType.COUNT_OBSTACLE_ROCKS);
				}

				Destroy (this.gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider obj)
	{

		if (obj.tag == "HitCoin") {
			// Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2 and
			// never 3.
			var rand = Random.Range (0, 3);
			// As written, any animation other than "stone" takes the hit; the second clause adds
			// nothing beyond that.
			if (Hero.typeAnimation != "stone" || (Hero.typeAnimation == "obstacles" && rand == 3)) {
				GameObject hero = GameObject.Find ("Hero");
				Vector3 posHitRock = new Vector3 (hero.transform.localPosition.x, hero.transform.localPosition.y + 80f, -1);
				GameObject xEffect = Instantiate (xBgSprite, posHitRock, Quaternion.identity) as GameObject;
				// Parenting the hit effect to the hero makes it move with the hero.
				xEffect.transform.parent = hero.transform;
			
				Hero.isHitRock = true;

				missionHitRock = true;
			
			}
		}
	}

} // class BigRock
