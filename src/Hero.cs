/*
 * Drives the player character each frame: it reads either the accelerometer or an on-screen pad,
 * moves and clamps the hero horizontally, and picks clips through two small state machines,
 * headState and bodyState. Static flags raised by other classes (candy, tongue, collision and
 * skin-change flags) are polled in Update, cleared once handled, and turned into coroutines that
 * play timed head clips, fire the tongue or take lives. Each timed head coroutine ends by starting
 * resetAllAnimation, which gives the head a clip that matches the current body state. Lost lives
 * release heart objects to physics, and at zero or below the die coroutine runs and then shows the
 * end screen. Skin changes swap "_green" texture names to another suffix on both bone animations.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

public class Hero : CacheableGameObject
{
	private const float bodyRunPosition_Y = -10.29059f;
	private const float bodyRunPosition_X = 38.22278f;
	private const float headSmileRunPosition_Y = 71.63713f;
	private const float headSmileRunPosition_X = 33.83698f;
	private const float headRunBackPosition_Y = 71.63719f;
	private const float headRunBackPosition_X = 5.904785f;
	/// <summary>
	/// The clips are always played by these "_green" names whatever the skin; a skin change swaps
	/// textures inside the clips, not the clip names.
	/// </summary>
	public const string HeadIdle = "EndHeadIdle_green";
	public const string HeadRun = "HeadRun_green";
	public const string StartHeadRun = "StartHeadRun_green";
	public const string EndHeadRun = "EndHeadRun_green";
	public const string HeadRadar = "HeadRadar_green";
	public const string HeadRadarEat = "HeadRadarEat_green";
	public const string HeadScared = "HeadScared_green";
	public const string HeadEat = "HeadEat_green";
	public const string HeadEatBad = "HeadBad_green";
	public const string HeadDie = "HeadDie_green";
	public const string HeadBack = "HeadBack_green";
	public const string HeadSmile = "HeadSmile_green";
	public const string HeadEatLong = "HeadEatLong_green";
	public const string BodyRun = "Run_green";
    public const string BodyBack = "Back_green";
	public const string BodyIdle = "Idle_green";
	public const string BodyDie = "Die_green";
    /// <summary>
    /// Fallback left bounds for screen widths that OnMoreStart does not list, split at SCREEN_MIN:
    /// a width of 1136 is above 1024 and gets move_MIN_X_2, a width of 720 gets move_MIN_X_1.
    /// </summary>
    private const float move_MIN_X_1 = 55.38275f;
    private const float move_MIN_X_2 = 70.38275f;

    private const float SCREEN_MIN = 1024f;

	/// <summary>
	/// Head and body are separate rigs, so every skin swap and restore is applied to both of them.
	/// </summary>
	public BoneAnimation body;
	public BoneAnimation head;
    public CharacterController controller;
	/// <summary>
	/// Only ever reset to false in this class.
	/// </summary>
	public static bool isUseTongue;
	/// <summary>
	/// These three flags and isLabugEatHeart are set true only outside this class; Update clears
	/// each one before acting on it, so one raise is handled once.
	/// </summary>
	public static bool isHitRock;
	public static bool isHitPiranha;
	public static bool isLabugEatHeart;
	/// <summary>
	/// When set, Update starts resumeTongue, which returns the head to idle after 1.5 seconds.
	/// </summary>
	public static bool resumeAnimation;
	public float speedMove;
	/// <summary>
	/// Gate for decreaseLife: it is set true right before each call and cleared inside, so a call
	/// without it set takes no life.
	/// </summary>
	private bool isDecrease;
	public GameObject Heart1;
	public GameObject Heart2;
	public GameObject Heart3;
	/// <summary>
	/// Left bound chosen by screen size in OnMoreStart; Update keeps localPosition.x between this
	/// and move_MAX_X.
	/// </summary>
	private float move_MIN_X;
	/// <summary>
	/// This default stays in force wherever OnMoreStart does not set the right bound, as in its
	/// default branch or a 1280-wide screen with an unlisted height.
	/// </summary>
	private float move_MAX_X = 1040.64f; 
	/// <summary>
	/// Scales accelerometer x into a per-frame shift: a tilt of 0.3 gives 0.3 * 22 = 6.6 units.
	/// </summary>
	private float speedMoveBySensor = 22f;
	/// <summary>
	/// Tilt below MinMoveThreshold plays the run clips and tilt above MaxMoveThreshold the back
	/// clips; anything between is the idle dead zone.
	/// </summary>
	private float MinMoveThreshold = -0.1f;
	private float MaxMoveThreshold = 0.22f;
	/// <summary>
	/// In the dead zone the shift is made positive and scaled by this: tilt 0.1 gives 2.2, then 1.1
	/// units; tilt -0.05 gives -1.1, then 0.55 units.
	/// </summary>
	private float IdleSpeed = 0.5f;
	/// <summary>
	/// While set, Update skips movement, taps and hit handling, but skin-change requests and the
	/// web check still run.
	/// </summary>
	protected bool paused;
	public STATE headState { get; set; }
	public BODY_STATE bodyState { get; set; }
	/// <summary>
	/// Accelerometer x, read once per frame in tilt mode so every threshold test in that frame sees
	/// the same value.
	/// </summary>
	private float mCachedSensorX;
	private float mMoveX;
	private float meter;
	/// <summary>
	/// Current texture suffix, which also picks the tongue branch in runHeadTongueEatAnimation;
	/// startAnimation holds the suffix chosen at start so a finished skin change can go back to it.
	/// </summary>
	static public string typeAnimation = string.Empty;
	static public string startAnimation = string.Empty;
	/// <summary>
	/// Body state, checked by most head coroutines: Die stops new head clips and tongue shots, and
	/// Initilize, set by resetAllAnimation during the short smile, also blocks tongue shots.
	/// </summary>
	public enum BODY_STATE
	{
		BodyAnimationStateRun, // running
		BodyAnimationStateBack,
		BodyAnimationStateIdle,
		BodyAnimationStateDie, //died
		BodyAnimationStateInitilize
	};

	/// <summary>
	/// Head state; the locomotion helpers read it so that eat, bad-eat, scared and tongue clips are
	/// not replaced by run or idle clips, and the forward and back head clips both record
	/// HeadAnimationStateRun.
	/// </summary>
	public enum STATE
    {
		HeadAnimationStateInitilize,
		HeadAnimationStateHitWeb,
		HeadAnimationStateNonHit,
		HeadAnimationStateReady, // the game is ready
		HeadAnimationStateIdle, // normal idle animation
		HeadAnimationStateRun, // running
		HeadAnimationStateEat, // When eat
		HeadAnimationStateChew,
		HeadAnimationStateEatFinish, // After eat
		HeadAnimationStateRadar, // When a hits an obstacle
		HeadAnimationStateRadarEat, // eat then jump back to running
		HeadAnimationStateTongueEat,
		HeadAnimationStateRadarFailed, // Fall
		HeadAnimationStateEatBad, // Ăn Rác
		HeadAnimationStateScared, // When a tongue is missing a star
		HeadAnimationStateSmile, // Nhan vui
		HeadAnimationStateDied, //died
		HeadAnimationStateRestart //restart
	};
    public GameObject dpadParticle;
    /// <summary>
    /// 0 reads the cached DPAD object and shows tiltControl; 1 reads the accelerometer and hides
    /// tiltControl; any other value leaves tiltControl as it is and moves nothing.
    /// </summary>
    public static int controlMode = 0;
    public GameObject tiltControl;
	public GameObject tongue;
	/// <summary>
	/// One-shot requests consumed at the top of Update, even while paused.
	/// </summary>
	public static bool beginChangeSkin = false;
	public static bool finishChangeSkin = false;
	/// <summary>
	/// A tap that is on this button while it is held fires no tongue in either control mode.
	/// </summary>
	public tk2dButton BtnPauseGame;
    /// <summary>
    /// Registers this object under the HERO key; the same cacher is queried in Update for the DPAD
    /// object.
    /// </summary>
    protected override CachedGameObjectName GetCachedName ()
    {
        return CachedGameObjectName.HERO;
    }
    /// <summary>
    /// Recomputed every frame: true only when a movement branch ran, and it decides whether the
    /// footstep loop runs.
    /// </summary>
    private bool _isPlaying = false;
	public static bool IsCandyMissed;
    /// <summary>
    /// PlaySound plays only when this is still true as it starts, so restarting it every moving
    /// frame leaves one loop running and not one per frame.
    /// </summary>
    private bool _isNotPlay = true;

    /// <summary>
    /// Resets per-run statics, picks movement bounds for the screen, applies the saved control
    /// mode, chooses the skin and shows the idle pose.
    /// </summary>
    protected override void OnMoreStart()
    {
		IsCandyMissed = false;
#region set min & max for mobile device

        // Matches the exact pixel width, and the height where one width comes in several shapes;
        // widths not listed fall to the default branch.
        switch (Screen.width)
        {
            case 480:
                move_MIN_X = 177.5f;
                move_MAX_X = 956.5f;
                break;
            case 800:
                move_MIN_X = 117f;
                move_MAX_X = 1022f;
                break;
            case 854:
                move_MIN_X = 75f;
                move_MAX_X = 1066.9f;
                break;
            case 960: /*960x540(SS Galaxy S3), 960x640*/
                if (Screen.height == 540)
                {
                    move_MIN_X = 73.4f;
                    move_MAX_X = 1065.7f;
                }
                else
                {
                    move_MIN_X = 177.5f;
                    move_MAX_X = 958f;
                }
                break;
            case 1024: /*1024x552(SS Galaxy TAB)*/
                if (Screen.height == 600)
                {
                    move_MIN_X = 101.1f;
                    move_MAX_X = 1040;
                }
                else
                {
                    move_MIN_X = 39.1f;
                    move_MAX_X = 1095.2f;

                    // This screen shape also gets a narrower dead zone and a slower drift while
                    // idle.
                    MinMoveThreshold = -0.01f;
                    MaxMoveThreshold = 0.25f;
                    IdleSpeed = 0.3f;
                }
                break;
            case 1280:
                // A 1280-wide screen whose height is not 720, 768 or 800 keeps both bounds at
                // their field values.
                switch (Screen.height)
                {
                    case 720:
                        move_MIN_X = 74.4f;
                        move_MAX_X = 1063.5f;
                        break;
                    case 768:
                        move_MIN_X = 114.7f;
                        move_MAX_X = 1022.3f;
                        break;
                    case 800:
                        move_MIN_X = 140.1f;
                        move_MAX_X = 997;
                        break;
                }
                break;
            case 1920: /*1920x1200,1920x1080*/
                move_MIN_X = 75.4f;
                move_MAX_X = 1064.7f;
                break;
            default:
                // Only the left bound changes here; the right bound keeps its field value.
                if (Screen.width <= SCREEN_MIN)
                {
                    move_MIN_X = move_MIN_X_1;
                }
                else
                {
                    move_MIN_X = move_MIN_X_2;
                }
                break;
        }
#endregion
        // The control mode comes from saved player settings and is read again on every restart.
        controlMode = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE);

        if (controlMode == 0)
        {
            Utility.SetActive(tiltControl, true);
        }
        else if (controlMode == 1)
        {
            Utility.SetActive(tiltControl, false);
        }

		 // Static fields keep their values across scene loads, so the flags from a last run are
		 // cleared here.
		 resumeAnimation = false;

        isUseTongue = false;
		beginChangeSkin = false;
		finishChangeSkin = false;
		// getTypeAnimation must run first so that startAnimation records the skin chosen for this
		// run.
		getTypeAnimation();
		startAnimation = typeAnimation;
        runReadyAnimation();
    }
		
    /// <summary>
    /// Only toggles the flag; coroutines already started keep running.
    /// </summary>
    private void OnPauseGame()
    {
        paused = true;
    } 

    private void OnResumeGame()
    {
        paused = false;
    }

    /// <summary>
    /// Starts a new run on the same object, restoring lives and reapplying the control mode and
    /// skin.
    /// </summary>
    private void OnRestartGame()
    {
		IsCandyMissed = false;
        paused = false;
        // Cancels pending resets, the footstep loop and a running die coroutine, so none of them
        // acts on the new run.
        StopAllCoroutines();

        controlMode = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE);

        if (controlMode == 0)
        {
            Utility.SetActive(tiltControl, true);
        }
        else if (controlMode == 1)
        {
            Utility.SetActive(tiltControl, false);
        }
        resumeAnimation = false;
        LifeManager.life = LifeManager.LIFE_MAX;

        isUseTongue = false;
		getTypeAnimation();
        runReadyAnimation();
    }
	/// <summary>
	/// Order per frame: skin requests, the web check, then movement, taps and hit flags unless
	/// paused, web-hit or preparing the special mode, and last the footstep sound.
	/// </summary>
	void Update()
    {
		_isPlaying = false;
		if(beginChangeSkin)
		{
			beginChangeSkin = false;
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.beginEspecialAudio_powerup_begin);
			// Swaps the green-named textures to whatever suffix typeAnimation holds when the flag
			// is seen, and switches the background track.
			swapAnimation("green",typeAnimation);
			AudioManager.Instance.audioSourceBG.clip = AudioManager.Instance.specialAudio_NeedForSpeedShotH;
			AudioManager.Instance.SetPlayAudio();
		}
		if(finishChangeSkin)
		{
			finishChangeSkin = false;
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.endEspecialAudio_powerup_end);
			AudioManager.Instance.audioSourceBG.clip = AudioManager.Instance.mainAudio_MarchingBandFunH;
			AudioManager.Instance.SetPlayAudio();
			// Restores the textures of the start skin, then resets typeAnimation, which also
			// returns the tongue to the start skin's branch.
			restoreAnimation(startAnimation);
			typeAnimation = startAnimation;
		}

		// The state test makes this fire once per web hit instead of replaying the clip every
		// frame; StopAllCoroutines cancels any eat or reset in progress that would replace it.
		if (Tongue.isHitWeb && headState != STATE.HeadAnimationStateHitWeb)
        {
            headState = STATE.HeadAnimationStateHitWeb;
			StopAllCoroutines();
			head.Play (HeadRadar);
        }

        if (!paused && !Tongue.isHitWeb && !GameManager.prepareForSpeccialMode)
        {
            
            // Consumed here, so each raise starts one resumeTongue.
            if (resumeAnimation)
            {
                resumeAnimation = false;
				StartCoroutine(resumeTongue());

            }

            // Clamping runs before this frame's movement, so a move can carry x past a bound for
            // one frame; the next Update pulls it back.
            if (gameObject.transform.localPosition.x <= move_MIN_X)
            {
                gameObject.transform.localPosition = new Vector3(move_MIN_X, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }
            else if (gameObject.transform.localPosition.x >= move_MAX_X)
            {
                gameObject.transform.localPosition = new Vector3(move_MAX_X, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            }


            if (controlMode == 1)
            {
                mCachedSensorX = Input.acceleration.x;
                mMoveX = mCachedSensorX * speedMoveBySensor;
				if(Input.GetMouseButtonDown(0) && !BtnPauseGame.IsButtonDown())
                {
					// All coroutines are cleared, including footsteps and pending resets, unless a
					// tongue shot is already running or the hero is dying (the die coroutine shows the
					// end screen). In that case the new start is ignored by the guards in
					// runHeadTongueEatAnimation. Footsteps start again while the hero moves.
					if(headState != STATE.HeadAnimationStateTongueEat && bodyState != BODY_STATE.BodyAnimationStateDie)
					{
						StopAllCoroutines();
						_isNotPlay = true;
					}
                    StartCoroutine(runHeadTongueEatAnimation());
                }
                // Tilt mode adds 0.01 to meterRanPrf per moving frame, while pad mode adds 0.1
                // through move; both add 0.1 to the run-distance statistic.
                if (mCachedSensorX > MaxMoveThreshold)
                {
                    runBackAnimation();
                    _isPlaying = true;
					GameManager.meterRanPrf += 0.01f;
					StatisticModel.INSTANCE.AddAmount(0.1f, STCountType.COUNT_RUN_DISTANCE);
                }
                else if (mCachedSensorX < MinMoveThreshold)
                {
                    runRunAnimation();
                    _isPlaying = true;
                    GameManager.meterRanPrf += 0.01f;
                    StatisticModel.INSTANCE.AddAmount(0.1f, STCountType.COUNT_RUN_DISTANCE);
                }
                else
                {
                    // In the dead zone the shift is always made positive, so the hero drifts right
                    // at IdleSpeed times the tilt size.
                    if (mMoveX < 0)
                    {
                        mMoveX = -mMoveX;
                    }
                    mMoveX *= IdleSpeed;
                    runIdleAnimation();
                  
                }
                
                gameObject.transform.localPosition = new Vector3(transform.position.x + mMoveX, transform.position.y, transform.position.z);
            }
            else if (controlMode == 0)
            {
                GameObject dpad = GameObjectCacher.INSTANCE.GetCachedGameObject(CachedGameObjectName.DPAD);

                // The pad's local x is compared with 8: greater moves right with the back clips,
                // smaller moves left with the run clips, and exactly 8 plays idle.
                if (dpad.transform.localPosition.x > 8)
                {
                    move (Vector3.right);
                    runBackAnimation();
                    _isPlaying = true;
                }
                else if (dpad.transform.localPosition.x < 8f)
                {
                    move (Vector3.left);
                    runRunAnimation();
                    _isPlaying = true;
                }
                else if (dpad.transform.localPosition.x == 8f)
                {
                    runIdleAnimation();
                }
                    
                  // Pad mode fires on release, not on press, and not while Dpad.noFireTongue is
                  // set.
                  if (Input.GetMouseButtonUp(0) && !Dpad.noFireTongue && !BtnPauseGame.IsButtonDown())
				{	
					if(headState != STATE.HeadAnimationStateTongueEat && bodyState != BODY_STATE.BodyAnimationStateDie)
					{
						StopAllCoroutines();
						_isNotPlay = true;
					}
                StartCoroutine(runHeadTongueEatAnimation());


                Vector3 hitPoint = Camera.main.WorldToScreenPoint(new  Vector3(Input.mousePosition.x, Input.mousePosition.y, -100f));
                // Spawns the tap effect at the converted pointer position, raised by 160 on y.
                Instantiate(dpadParticle, new Vector3(hitPoint.x, hitPoint.y + 160 , hitPoint.z), Quaternion.identity);
				}

            }



            // Started before the flag is cleared; the coroutine itself declines while a tongue
            // shot holds the head.
            if (EatCandy.beginEat)
            {
                StartCoroutine(runHeadRadarEatAnimation());
                EatCandy.beginEat = false;
            }

            // Bad items cost one or two lives; isDecrease is set right before each call because
            // decreaseLife takes nothing without it.
            if (EatCandy.beginEatBad1)
            {
                StartCoroutine(runHeadEatBadAnimation());
                EatCandy.beginEatBad1 = false;
                isDecrease = true;
                decreaseLife(1);
            }

            if (EatCandy.beginEatBad2)
            {
                StartCoroutine(runHeadEatBadAnimation());
                EatCandy.beginEatBad2 = false;
                isDecrease = true;
                decreaseLife(2);
            }


            // The scared reaction runs only in modeGame 1; in other modes the flag is left set.
            if (IsCandyMissed && GameManager.modeGame == 1)
            {
                IsCandyMissed = false;
				StartCoroutine(runHeadScareAnimation());
            }
            if (isHitRock)
            {
                isHitRock = false;
                isDecrease = true;
                // A rock hit also counts toward the rocky_head tally before the bad-eat clip and
                // life loss.
                GameCenter.rocky_head++;
                StartCoroutine(runHeadEatBadAnimation());
                decreaseLife(1);
            }
            if (isHitPiranha)
            {
                isHitPiranha = false;
                isDecrease = true;
                StartCoroutine(runHeadEatBadAnimation());
                decreaseLife(1);
            }

            // This hit takes a life but plays no head clip.
            if (isLabugEatHeart)
            {
                isLabugEatHeart = false;
                isDecrease = true;
                decreaseLife(1);
            }
        }
        // StartCoroutine by name is needed so StopCoroutine("PlaySound") can end the loop the
        // first frame movement stops.
        if (_isPlaying)
        {
            StartCoroutine("PlaySound");
            _isNotPlay = false;
        }
        else
        {   
            _isNotPlay = true;
            StopCoroutine("PlaySound");
        }
    }

    /// <summary>
    /// One step sound at once, then two per 0.55-second cycle, 0.35 and 0.2 seconds apart, until
    /// stopped by name or by StopAllCoroutines.
    /// </summary>
    private IEnumerator PlaySound()
    {
        if (!_isNotPlay) yield break;
        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
        while (true)
        {
            yield return new WaitForSeconds(0.35f);
            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
            yield return new WaitForSeconds(0.2f);
            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
        }
    }

    /// <summary>
    /// Sets both states to idle with the clips, so the next input starts from a known pose.
    /// </summary>
    void runReadyAnimation()
    {
        headState = STATE.HeadAnimationStateIdle;
        bodyState = BODY_STATE.BodyAnimationStateIdle;
        body.Play (BodyIdle);
        head.Play (HeadIdle);
    }

	#region test
	
	/// <summary>
	/// Returns the head to idle 1.5 seconds after resumeAnimation is seen, unless a later
	/// StopAllCoroutines cancels it.
	/// </summary>
	private IEnumerator resumeTongue()
    {
        yield return new WaitForSeconds(1.5f);
        headState = STATE.HeadAnimationStateIdle;
        head.Play(HeadIdle);
    }

    /// <summary>
    /// These three helpers are called every frame from Update and do nothing once the body is
    /// dying, so the die clip is not replaced.
    /// </summary>
    void runIdleAnimation()
    {
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            return;
        }

        runHeadIdleAnimation();
        runBodyIdleAnimation();
    }
    
    private void runRunAnimation()
    {
        
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            return;
        }

        runHeadRunAnimation();
        runBodyRunAnimation();
    }

    void runBackAnimation()
    {
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            return;
        }
        runHeadBackAnimation();
        runBodyBackAnimation();
    }

    #endregion

    #region Animation Idle

    /// <summary>
    /// Leaves the head alone while a tongue, eat, bad-eat or scared clip runs; those coroutines
    /// hand the head back through resetAllAnimation, and states not listed, such as Chew, are
    /// replaced by idle.
    /// </summary>
    void runHeadIdleAnimation()
    {
        if (headState != STATE.HeadAnimationStateTongueEat && headState != STATE.HeadAnimationStateEatBad && headState != STATE.HeadAnimationStateScared && headState != STATE.HeadAnimationStateEat)
		{
			head.Play(HeadIdle);
			headState = STATE.HeadAnimationStateIdle;

		}

    }

    #endregion

    #region Animation Run
    

    void runBodyBackAnimation()
    {
		body.Play (BodyBack);
        bodyState = BODY_STATE.BodyAnimationStateBack;
    }

    /// <summary>
    /// Both head locomotion clips record HeadAnimationStateRun, so turning around without passing
    /// through idle keeps whichever head clip started first.
    /// </summary>
    void runHeadBackAnimation()
    {
        if (headState == STATE.HeadAnimationStateRun)
        {
            return;
        }

        if (headState == STATE.HeadAnimationStateEat)
        {
            return;
        }

        if (headState != STATE.HeadAnimationStateTongueEat)
        {   

		    head.Play(HeadBack);
		    headState = STATE.HeadAnimationStateRun;
        }
    }

    void runHeadRunAnimation()
    {
        if (headState == STATE.HeadAnimationStateRun)
        {
            return;
        }

        if (headState == STATE.HeadAnimationStateEat)
        {
            return;
        }

        if (headState != STATE.HeadAnimationStateTongueEat)
        {

		    head.Play(HeadRun);
		    headState = STATE.HeadAnimationStateRun;
        }

    }

    void runBodyRunAnimation()
    {
        body.Play(BodyRun);
        bodyState = BODY_STATE.BodyAnimationStateRun;
    }
    #endregion

    #region Animation idle - body

    void runBodyIdleAnimation()
    {
		body.Play (BodyIdle);
        bodyState = BODY_STATE.BodyAnimationStateIdle;
    }


    #endregion

	#region died
	void runHeadDiedAnimation()
    {
    }

    /// <summary>
    /// Sets Die before anything else, so every die guard stops new clips from this point; the head
    /// is hidden after a frame, and the end screen appears two seconds later.
    /// </summary>
    IEnumerator runBodyDieAnimation()
    {
        bodyState = BODY_STATE.BodyAnimationStateDie;
        body.Play(BodyDie);
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.dieAudio_die_2);
        yield return new WaitForEndOfFrame();
		head.renderer.enabled = false;
        yield return new WaitForSeconds(2f);
        GameManager.ShowEndGame();
    }
	#endregion

	#region Animation eat

    /// <summary>
    /// "yield return 0" waits one frame and then carries on with the checks below; a dying hero
    /// eats nothing.
    /// </summary>
    IEnumerator runHeadRadarEatAnimation()
    {

        if (headState == STATE.HeadAnimationStateEat)
        {
            yield return 0;
        }
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            yield break;
        }

        // A tongue shot owns the head; otherwise the flow is 0.2 seconds of the radar-eat clip,
        // one second of eating, then a reset.
        if (headState != STATE.HeadAnimationStateTongueEat)
        {
            headState = STATE.HeadAnimationStateEat;

            head.Play(HeadRadarEat);

            yield return new WaitForSeconds(0.2f);

            head.Play(HeadEat);
            yield return new WaitForSeconds(1f);


            StartCoroutine(resetAllAnimation());
        }
    }

    /// <summary>
    /// Three branches by skin: red and blue use their own clips, timings and fireTongue arguments,
    /// and every other suffix uses the first branch; each refuses a shot while one is running or
    /// while the body is Initilize.
    /// </summary>
    IEnumerator runHeadTongueEatAnimation()
    {
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            yield break;
        }
		if(typeAnimation != "red" && typeAnimation != "blue")
		{
			if (headState != STATE.HeadAnimationStateTongueEat && bodyState != BODY_STATE.BodyAnimationStateInitilize)
	        {
	            headState = STATE.HeadAnimationStateTongueEat;
	            head.Play(HeadRadarEat);
	            yield return new WaitForSeconds(0.08f);
	            // The tongue runs on the Tongue object, so StopAllCoroutines here does not cancel
	            // it.
	            Tongue.Instance.StartCoroutine(Tongue.Instance.fireTongue(false, false));
	            yield return new WaitForSeconds(0.45f);
	            // Tongue.choseEatCandy is read 0.45 seconds after firing and cleared here, adding
	            // half a second of the eat clip.
	            if (Tongue.choseEatCandy)
	            {
	                Tongue.choseEatCandy = false;
	                headState = STATE.HeadAnimationStateEat;
	                head.Play(HeadEat);
	                yield return new WaitForSeconds(0.5f);
	            }
	            // Leaving TongueEat before the reset is needed: resetAllAnimation does nothing
	            // while the head is in that state.
	            headState = STATE.HeadAnimationStateInitilize;
	            StartCoroutine(resetAllAnimation());
	        }
		}
		else if(typeAnimation == "red")
		{
			if (headState != STATE.HeadAnimationStateTongueEat && bodyState != BODY_STATE.BodyAnimationStateInitilize)
	        {
	            headState = STATE.HeadAnimationStateTongueEat;
	            head.Play(HeadRadarEat);
	            // The red branch fires after 0.018 seconds and resets after 0.25 more, without
	            // checking for a caught candy.
	            yield return new WaitForSeconds(0.018f);
	            Tongue.Instance.StartCoroutine(Tongue.Instance.fireTongue(true, false));
	            yield return new WaitForSeconds(0.25f);
	            headState = STATE.HeadAnimationStateInitilize;
	            StartCoroutine(resetAllAnimation());
	        }
		}
		else if(typeAnimation == "blue")
		{
			if (headState != STATE.HeadAnimationStateTongueEat && bodyState != BODY_STATE.BodyAnimationStateInitilize)
	        {
	            headState = STATE.HeadAnimationStateTongueEat;
	            head.Play(HeadEatLong);
	            yield return new WaitForSeconds(0.05f);
	            Tongue.Instance.StartCoroutine(Tongue.Instance.fireTongue(true,true));
	            // The blue branch waits 1.8 seconds, then chews if a candy was caught or resets if
	            // not; the chew coroutine does its own reset.
	            yield return new WaitForSeconds(1.8f);
	            if (Tongue.choseEatCandy)
	            {
	                Tongue.choseEatCandy = false;
	                StartCoroutine("runHeadChewAnimation");
	            }
	            else
	            {
	                headState = STATE.HeadAnimationStateInitilize;
	                StartCoroutine(resetAllAnimation());
	            }
	        }
		}
    }
    #endregion

	#region Animation Eat Bad things
    /// <summary>
    /// Unlike the eat coroutine, this does not defer to a tongue shot, so it takes over the head at
    /// once: 0.2 seconds of radar-eat, one second of bad-eat, then a reset.
    /// </summary>
    IEnumerator runHeadEatBadAnimation()
    {
        if (headState == STATE.HeadAnimationStateEatBad)
        {
            yield return 0;
        }
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            yield break;
        }
        headState = STATE.HeadAnimationStateEatBad;
        head.Play(HeadRadarEat);

        yield return new WaitForSeconds(0.2f);
        head.Play(HeadEatBad);
        yield return new WaitForSeconds(1f);

        StartCoroutine(resetAllAnimation());
    }
	#endregion

	#region Animation Eat
	/// <summary>
	/// Half a second of the eat clip, then it leaves Chew so resetAllAnimation can act.
	/// </summary>
	IEnumerator runHeadChewAnimation()
	{
		headState = STATE.HeadAnimationStateChew;
		head.Play(HeadEat);
		yield return new WaitForSeconds (0.5f);
		headState = STATE.HeadAnimationStateInitilize;
		StartCoroutine (resetAllAnimation());
	}
    /// <summary>
    /// Plays the scared clip for half a second unless a tongue shot holds the head, then resets.
    /// </summary>
    IEnumerator runHeadScareAnimation()
    {
		if(headState == STATE.HeadAnimationStateScared)
		{
			yield return 0;
		}
		if (bodyState == BODY_STATE.BodyAnimationStateDie)
		{
			yield return 0;
		}
		if (headState != STATE.HeadAnimationStateTongueEat)
		{
			headState = STATE.HeadAnimationStateScared;
			head.Play(HeadScared);
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(resetAllAnimation());
		}
    }
    #endregion

	/// <summary>
	/// Gives the head a clip that matches the body: from Idle a short smile and then idle, from Run
	/// or Back the matching run pair; with the body in Die or Initilize no branch matches and
	/// nothing plays.
	/// </summary>
	IEnumerator resetAllAnimation()
    {
        if (bodyState == BODY_STATE.BodyAnimationStateDie)
        {
            yield return 0;
        }

        if (headState != STATE.HeadAnimationStateTongueEat)
        {
            if (bodyState == BODY_STATE.BodyAnimationStateIdle)
            {
				body.Play(BodyIdle);
                // The body stays Initilize during the smile, which blocks tongue shots until this
                // coroutine or the next idle or move call in Update sets another body state.
                bodyState = BODY_STATE.BodyAnimationStateInitilize;
                
                if (headState == STATE.HeadAnimationStateScared)
                {
                    head.Play(HeadIdle);
                    headState = STATE.HeadAnimationStateIdle;
                    bodyState = BODY_STATE.BodyAnimationStateIdle;
                }
                else
                {
		            head.Play(HeadSmile);
		            yield return new WaitForSeconds(0.1f);

                    // After the 0.1-second smile, idle is applied only if no tongue, run, bad-eat
                    // or scared clip took the head meanwhile.
                    if (headState != STATE.HeadAnimationStateTongueEat && headState != STATE.HeadAnimationStateRun && headState != STATE.HeadAnimationStateEatBad && headState != STATE.HeadAnimationStateScared)
		            {
			            head.Play(HeadIdle);
			            headState = STATE.HeadAnimationStateIdle;
                        bodyState = BODY_STATE.BodyAnimationStateIdle;
		            }
                }

            }
            else if (bodyState == BODY_STATE.BodyAnimationStateRun)
            {
				body.Play (BodyRun);
                bodyState = BODY_STATE.BodyAnimationStateRun;
                head.Play(HeadRun);
                headState = STATE.HeadAnimationStateRun;

            }
            else if (bodyState == BODY_STATE.BodyAnimationStateBack)
            {
				body.Play(BodyBack);
                bodyState = BODY_STATE.BodyAnimationStateBack;
                head.Play(HeadBack);
                headState = STATE.HeadAnimationStateRun;

            }
        }
    }

    /// <summary>
    /// Used by pad mode; the shift is scaled by Time.deltaTime, so the speed does not depend on
    /// frame rate.
    /// </summary>
    public void move(Vector3 direction)
    {
		// While the special mode is being prepared the hero stays still, yet the distance below is
		// still counted.
		if(!GameManager.prepareForSpeccialMode)
			controller.Move(direction * speedMove* Time.deltaTime);
        GameManager.meterRanPrf+=0.1f;
		// The cast drops the fraction, so 12.7 metres are stored as 12.
		DataBase.Instance.missionValue.run_A_Hundred_metter = (byte)GameManager.meterRanPrf;
        StatisticModel.INSTANCE.AddAmount(0.1f, STCountType.COUNT_RUN_DISTANCE);
    }

    /// <summary>
    /// Takes lives only when isDecrease is set and life is still above zero, so hits after death
    /// are ignored; each call adds one to Losing_10_Heart whatever pLostLives is.
    /// </summary>
    public void decreaseLife(int pLostLives)
    {
        if (isDecrease && LifeManager.life > 0)
        {
            // pLostLives can be 2, so life can go from 1 to -1. That is why the last branch tests <= 0
            // and not == 0. From 3, losing 2 lands on 1, and that branch drops both Heart1 and
            // Heart2.
            LifeManager.life -= pLostLives;
            GameManager.heartLostPrf += pLostLives;
            DataBase.Instance.missionValue.Losing_10_Heart++;
            StatisticModel.INSTANCE.AddAmount(pLostLives, STCountType.COUNT_HEARTS_LOST);
            // A heart is released by turning on gravity and removing its constraints: from 3,
            // losing 1 drops only Heart1, and the next loss drops Heart1 and Heart2.
            if (LifeManager.life == 2)
            {
                if (Heart1 != null)
                {
                    Heart1.rigidbody.useGravity = true;
                    Heart1.rigidbody.constraints = RigidbodyConstraints.None;
                }
            }
            else if (LifeManager.life == 1)
            {
                if (Heart1 != null)
                {
                    Heart1.rigidbody.useGravity = true;
                    Heart1.rigidbody.constraints = RigidbodyConstraints.None;
                }
                if (Heart2 != null)
                {
                    Heart2.rigidbody.useGravity = true;
                    Heart2.rigidbody.constraints = RigidbodyConstraints.None;
                }
                
            }
            else if (LifeManager.life <= 0)
            {
                if (Heart1 != null)
                {
                    Heart1.rigidbody.useGravity = true;
                    Heart1.rigidbody.constraints = RigidbodyConstraints.None;
                }
                if (Heart2 != null)
                {
                    Heart2.rigidbody.useGravity = true;
                    Heart2.rigidbody.constraints = RigidbodyConstraints.None;
                }
                if (Heart3 != null)
                {
                    Heart3.rigidbody.useGravity = true;
                    Heart3.rigidbody.constraints = RigidbodyConstraints.None;
                }
                // Only this branch starts the die coroutine.
                StartCoroutine(runBodyDieAnimation());
            }
            isDecrease = false;
        }

    }

	/// <summary>
	/// Maps the chameleon index 0 to 8 onto a texture suffix; any other index, and every index in
	/// time-attack mode, gives "green", and the chosen suffix is then swapped in.
	/// </summary>
	private void getTypeAnimation()
	{
		if(GameManager.modeGame != GameManager.GAME_MODE_TIME_ATTACK)
		{
			if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 0)
			{
				typeAnimation = "green";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 1)
			{
				typeAnimation = "tongue";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 2)
			{
				typeAnimation = "gold";
			}		
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 3)
			{
				typeAnimation = "fast";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 4)
			{
				typeAnimation = "level";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 5)
			{
				typeAnimation = "piranha";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 6)
			{
				typeAnimation = "spider";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 7)
			{
				typeAnimation = "stone";
			}
			else if(GamePlayConfigs.INSTANCE.CurrChameleonIndex == 8)
			{
				typeAnimation = "obstacles";
			}
			else
			{
				typeAnimation = "green";
			}
		}
		else
		{
			typeAnimation = "green";
		}
		swapAnimation("green", typeAnimation);
	}

	/// <summary>
	/// Swaps the same 17 texture names on both rigs, each from its currentAnimation suffix to its
	/// changeAnimation suffix: with "gold", "body_green" becomes "body_gold".
	/// </summary>
	private void swapAnimation(string currentAnimation, string changeAnimation)
	{
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm01_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm01_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm02_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm02_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm01Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm01Run_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm02Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm02Run_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"body_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"body_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headBad_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headBad_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headChew_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headChew_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headEat_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headEat_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headIdle_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headIdle_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headRun_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headRun_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headScared_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headScared_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headSmile_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headSmile_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg01_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg01_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg01Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg01Run_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg02_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg02_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg02Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg02Run_"+changeAnimation);
		body.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"tall_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"tall_"+changeAnimation);
		
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headBad_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headBad_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headChew_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headChew_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headEat_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headEat_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headIdle_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headIdle_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headRun_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headRun_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headScared_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headScared_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"headSmile_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"headSmile_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm01_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm01_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm02_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm02_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm01Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm01Run_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"arm02Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"arm02Run_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"body_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"body_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg01_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg01_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg01Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg01Run_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg02_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg02_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"leg02Run_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"leg02Run_"+changeAnimation);
		head.SwapTexture(getAtlasFromTypeAnimation(currentAnimation),"tall_"+currentAnimation,getAtlasFromTypeAnimation(changeAnimation),"tall_"+changeAnimation);
	}
	
	/// <summary>
	/// Returns the same atlas for every suffix, so each swap stays inside that one atlas.
	/// </summary>
	private string getAtlasFromTypeAnimation(string mTypeAnimation)
	{
		return "SMMainGame";
	}
	
	/// <summary>
	/// For "green" both rigs call RestoreTextures; any other suffix is swapped in again from the
	/// green names.
	/// </summary>
	private void restoreAnimation(string pType)
	{
		if(pType == "green")
		{
			head.RestoreTextures();
			body.RestoreTextures();
		}
		else
		{
			swapAnimation("green", pType);
		}
	}
}
