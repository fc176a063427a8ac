/*
 * A pooled piranha that, once placed, waits one second, plays its attack animation, waits another
 * second, then opens a 0.25-second window. During the window, it hits the hero if the hero's x
 * lies strictly within LENGHT_KILL of des_X. A hit spawns an effect on the hero and sets
 * Hero.isHitPiranha; unless the hero's animation is "piranha", it also marks the mission hit.
 * After the window the coroutine counts a dodge if no mission hit was marked, then pools or
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

public class Piranha : PooledGameObjectScript
{
	private const float MAX_X = 850;
	private const float MIN_X = 148;
	
	private const float ANIMATION_LENGTH = 1.0f;
	private const float TIME_BEFORE_ATTACK = 1.0f;
	
	private const string ANIMATION_NAME = "Piranha";
	
	public tk2dSprite warningSprite;
	public BoneAnimation piranhaBone;
	
	public GameObject xBgSprite;
	
	private bool missionHitPiranha;
	private float des_X;
	private const float lengthAttack = 130f;
	
	private bool killHero;
	
	private float LENGHT_KILL = 100;
	
	/// <summary>
	/// Kill half-width by screen width; e.g. a 1280-wide screen gives 180, so the hero's x must lie
	/// between des_X - 180 and des_X + 180.
	/// </summary>
	private void Awake() {
		switch (Screen.width) {
			case 800:
				LENGHT_KILL = 190f	;
				break;
			
			case 854:
				LENGHT_KILL = 180f;
				break;
			
			case 1024:
				LENGHT_KILL = 100f;
				break;
			
			case 1280:
				LENGHT_KILL = 180f;
				break;
			
			case 1920:
				LENGHT_KILL = 150f;
				break;
			
			default:
				LENGHT_KILL = 100f;
				break;
		}
	}
	
	/// <summary>
	/// Entry point for each use; it resets the per-attack flags and starts the attack coroutine.
	/// </summary>
	public void setInitialValuesWithPositionX(float positionX, bool flip) {
		killHero = false;
		missionHitPiranha = false;
		
		gameObject.transform.localPosition = new Vector3 (positionX, transform.localPosition.y, transform.localPosition.z);
		
		flipX (flip);
		
		// Unflipped, the strike point is 130 left of the spawn x; e.g. spawning at 500 gives des_X
		// 370.
		if (flip) {
			des_X = positionX;
		} else {
			des_X = positionX - lengthAttack;
		}
		
		StartCoroutine(attackAction ());
		
		GameCenter.bit_piranha++;
	}
	
	private void flipX(bool flip) {
		if (flip) {
			gameObject.transform.localScale = new Vector3 (-1, 1, 1);
		} else {
			gameObject.transform.localScale = new Vector3 (1, 1, 1);
		}
	}
	
	/// <summary>
	/// Clears the last use's strike state; missionHitPiranha is reset in
	/// setInitialValuesWithPositionX instead.
	/// </summary>
	protected override void OnGameObjectReused() {
		killHero = false;
		des_X = 0;
	}
	
	protected override void OnUpdate() {
		// Only true from the end of the second wait until the hero is hit.
		if (killHero) {
			GameObject hero = GameObjectCacher.INSTANCE.GetCachedGameObject (CachedGameObjectName.HERO);
			if(hero != null) {
				if (hero.transform.localPosition.x > des_X - LENGHT_KILL) {
					if (hero.transform.localPosition.x < des_X + LENGHT_KILL) {
						AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.piranha_attack);
						
						// rand is 0 to 2, so the equality with 3 never holds.
						var rand = Random.Range (0, 3);
						// The mission counts a hit for any hero animation other than "piranha".
						if(Hero.typeAnimation != "piranha" ||
							(Hero.typeAnimation == "obstacles" && rand == 3)) {
							missionHitPiranha = true;
						}
						
						Vector3 posHitPiranha = new Vector3(hero.transform.localPosition.x, 
						                                    hero.transform.localPosition.y + 80f, 
						                                    -1);
						GameObject xEffect = Instantiate(xBgSprite, 
						                                           posHitPiranha, 
						                                           Quaternion.identity) as GameObject;
						xEffect.transform.parent = hero.transform;
						
						Hero.isHitPiranha = true;
						
						// Clearing the flag limits each attack to one hit.
						killHero = false;
					}
				}
			}
		} 
	} 
	
	IEnumerator attackAction () {
		yield return new WaitForSeconds (TIME_BEFORE_ATTACK);
		
		piranhaBone.Play (ANIMATION_NAME);
		
		yield return new WaitForSeconds (TIME_BEFORE_ATTACK);
		
		killHero = true;
		
		yield return new WaitForSeconds (0.25f);
		// Reached 0.25 seconds after the window opens, whether or not the hero was hit.
		if (!missionHitPiranha) {
			// Add statistics
			StatisticModel.INSTANCE.AddAmount (1f, STCountType.COUNT_OBSTACLE_PIRANHAS);
			
			GameManager.piranhaDodPrf++;
			DataBase.Instance.missionValue.DodgePiranha_10 += 1;
			print("piranhaDodPrf  " + GameManager.piranhaDodPrf);
		}

		DestroyOrPutOnPool ();
	}
	
	protected override void OnGamObjectPutOnPool() {
	}
	
} // class Piranha
