/*
 * Moves a ladybug toward a target point each frame at capped speeds, while a coroutine shifts its
 * target y up and down every second. Once x reaches 512 it heads for a heart position chosen from
 * LifeManager.life. When it sits exactly on target, it claims a life through
 * LifeManager.alternateLife, and after 2.5 seconds there it sets Hero.isLabugEatHeart. A "Tongue"
 * hit stops the coroutine, hands back a claimed life and marks the ladybug dead; it is destroyed
 * once Tongue.tongueSize is 0, on an "Eat" hit, or past x 1228.8.
 */
using UnityEngine;
using System.Collections;

public class LadyBug : MonoBehaviour
{
	/// <summary>
	/// Units per second on each axis; the two axes move independently, so the path bends.
	/// </summary>
	private const float kLadybugFollowingSpeedX = 150.0f;
	private const float kLadybugFollowingSpeedY = 60.0f;
    

    private const float kTargetYMaxTop = 729.6f;
	private const float kTargetYMaxBottom = 652.80005f;
	private const float kTargetXMaxGoToHeart = 512;
	private const float kTargetYAtHeart = 752.64f;

	private const float kTargetXLife3iPhone5 = 408.5f;
	private const float kTargetXLife2iPhone5 = 452f;
	private const float kTargetXLife1iPhone5 = 496f;
    // - iPhone 4 & iPod touch 4
    private const float kTargetXLife3iPhone = 320f;
    private const float kTargetXLife2iPhone = 364.5f;
	private const float kTargetXLife1iPhone = 408.5f;
    // - iPad & iPad 2 & iPad mini
    private const float kTargetXLife3iPad = 683.0f;
    private const float kTargetXLife2iPad = 777.0f;
	private const float kTargetXLife1iPad = 871.0f;

	private const float kTargetXScreenEdge = 1228.8f;

	private const int kYDirectionTop = 1;
	private const int kYDirectionBottom = -1;

	private const float kTimeToTakeALife = 2.5f;


	private const int LIFE_MAX = 3;
	private const int LIFE_MEDIUM = 2;
	private const int LIFE_LOW = 1;

	private float targetXLife3_;
	private float targetXLife2_;
	private float targetXLife1_;

	private float targetX;
	private float targetY;
	
	// TakenLife
	private float takingLifeTime_;
	/// <summary>
	/// Life value claimed from LifeManager.alternateLife; 0 means no claim and -1 sends the ladybug
	/// to the screen edge.
	/// </summary>
	private int takingLife_;
	
	private bool attack;
	private bool isDied;
	
	public tk2dSpriteAnimator mLaydyBug;

	private bool isHitTongue;

	public float firstPosition = -188.4759f;

	void Start ()
	{
		isHitTongue = false;
		
		targetXLife1_ = 870f;
		targetXLife2_ = 965f;
		targetXLife3_ = 1055f;

		takingLifeTime_ = 0.0f;
		takingLife_ = 0;
		attack = false;
		isDied = false;
			
		gameObject.transform.localPosition = new Vector3 (firstPosition, 614.4f, gameObject.transform.localPosition.z);

		// The first target lies beyond kTargetXScreenEdge, so it flies right until x reaches 512,
		// where the heart target replaces it.
		targetX = 1331.2f;
		targetY = gameObject.transform.localPosition.y;

		StartCoroutine(flyTargetY(kYDirectionTop));
	}
	
	
	void OnPauseGame()
	{
		mLaydyBug.Pause ();
	}
	
	
	void OnResumeGame()
	{
		mLaydyBug.Resume ();
	}
	
	void Update()
	{
		if (!GameManager.paused) {
			
			if (isHitTongue && Tongue.tongueSize == 0) {
				Destroy (this.gameObject);
			}

			flyTargetY (kYDirectionTop);

			float offsetX = targetX - gameObject.transform.localPosition.x;
			float offsetY = targetY - gameObject.transform.localPosition.y;

			int directionX = 1; 
			if (offsetX < 0) {
				directionX = -1;
			}

			int directionY = 1;
			if (offsetY < 0) {
				directionY = -1;
			}

			float moveDistanceX = kLadybugFollowingSpeedX * Time.deltaTime;
			float moveDistanceY = kLadybugFollowingSpeedY * Time.deltaTime;

			// Clamping to the remaining offset makes it stop exactly on target, which the equality
			// checks below depend on; e.g. at 60 fps an x step is 2.5, but with 1.2 left it moves
			// 1.2.
			if (moveDistanceX > Mathf.Abs (offsetX)) {
				moveDistanceX = Mathf.Abs (offsetX);
			}
			if (moveDistanceY > Mathf.Abs (offsetY)) {
				moveDistanceY = Mathf.Abs (offsetY);
			}

			float newX = gameObject.transform.localPosition.x + moveDistanceX * directionX;
			float newY = gameObject.transform.localPosition.y + moveDistanceY * directionY;
			
			gameObject.transform.localPosition = new Vector3 (newX, newY, gameObject.transform.localPosition.z);

			// Leaving past the screen edge removes the ladybug, which is also how the zero-lives
			// target ends.
			if (gameObject.transform.localPosition.x > kTargetXScreenEdge) {
				Destroy (this.gameObject);
			}
			
			// Mirrors the sprite while it moves left.
			if (directionX == -1) {
				gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
			} else {
				gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			}

			if (newX >= kTargetXMaxGoToHeart) {
				if (takingLife_ == 0) {
					// Three lives send it to x 870, two to 965, one to 1055, and none to the
					// screen edge; other values keep the current target.
					switch (LifeManager.life) {
					case LIFE_MAX:
						targetX = targetXLife1_;
						break;
					case LIFE_MEDIUM:
						targetX = targetXLife2_;
						break;
					case LIFE_LOW:
						targetX = targetXLife3_;
						break;
					case 0:
						targetX = kTargetXScreenEdge;
						break;
					default:
						break;
					}
					
					// Exact equality holds because the clamped steps land precisely on target;
					// attack limits the claim to one per stay.
					if (gameObject.transform.localPosition.x == targetX) {
						if (gameObject.transform.localPosition.y == targetY && !attack) {
							attack = true;
							// Records the current shared count as the claimed life, then lowers
							// the shared count.
							takingLife_ = LifeManager.alternateLife;
							LifeManager.alternateLife--;
							GameCenter.laydy_beter++;
						}
					}
				} else if (takingLife_ > 0) {
					if (!isDied) {
						takingLifeTime_ += Time.deltaTime;
					}
					// Counts only while alive; after 2.5 seconds it signals the hero and resets,
					// so another claim can follow.
					if (takingLifeTime_ >= kTimeToTakeALife) {
						Hero.isLabugEatHeart = true;
						takingLife_ = 0;
						attack = false;
						takingLifeTime_ = 0.0f;
					}
				}
				
				// If the shared count has risen back to at least the claimed value, the claim is
				// dropped and the count restored.
				if (!isDied && LifeManager.alternateLife >= takingLife_ && takingLife_ > 0) {
					takingLifeTime_ = 0;
					takingLife_ = 0;
					attack = false;
					LifeManager.alternateLife++;
				}
				else if (takingLife_ == -1) {
					targetX = kTargetXScreenEdge;
				}
				
				// Near the heart, target y is pinned to 752.64 every frame, which overrides the
				// coroutine's offsets.
				targetY = kTargetYAtHeart;
			}
		}
	}

	/// <summary>
	/// Returns an offset of up to 230.4 units in directionY, cut so that the target stays between
	/// kTargetYMaxBottom and kTargetYMaxTop, and 0 when directionY is 0.
	/// </summary>
	private float randomYToTopOrBottom(int directionY) {
		float heightRunningZone = 230.40001f;
		
		// E.g. direction 1 with random 0.5 gives 115.2; with targetY at 700 that would pass 729.6,
		// so it is cut to 29.6.
		float randomOffset = directionY * Random.Range (0f, 1f) * heightRunningZone;

		if (directionY > 0) {
			if (targetY + randomOffset > kTargetYMaxTop) {
				randomOffset = kTargetYMaxTop - targetY;
			}
		} else if (directionY < 0) {
			if (targetY + randomOffset < kTargetYMaxBottom) {
				randomOffset = kTargetYMaxBottom - targetY;
			}
		} else {
			return 0;
		}
		
		return randomOffset;
	}
	
	IEnumerator flyTargetY(int directionY) {
		// Loops while the ladybug is below y 1500, moving the target one way and then back, one
		// second each.
		while (gameObject.transform.localPosition.y < 1500) {
			float offsetY = randomYToTopOrBottom (directionY);
			targetY += offsetY;
			
			yield return new WaitForSeconds (1.0f);
			
			offsetY = randomYToTopOrBottom (-1 * directionY);
			targetY += offsetY;
			
			yield return new WaitForSeconds (1.0f);
		}
	}
	
	
	void OnTriggerEnter(Collider obj)
	{
		if (obj.tag == "Tongue") {
			// Stops the y wandering; a life held during an attack is returned to the shared count.
			StopAllCoroutines ();
			if (attack) {
				LifeManager.alternateLife++;
			}
			
			isDied = true;
			
			GameManager.laydyBugPrf++;
			DataBase.Instance.missionValue.EatLadyBug_5 += 1;
			
			// Update destroys the ladybug once the tongue has shrunk to size 0.
			isHitTongue = true;
		}

		if (obj.tag == "Eat") {
			Destroy (this.gameObject);

			// count stastitics
			StatisticModel.INSTANCE.AddAmount (1, STCountType.COUNT_OBSTACLE_LADYBUGS);
		}
	}

}
