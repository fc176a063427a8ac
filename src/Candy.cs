/*
 * A launched candy that flies in an arc, may be pulled toward or caught by the hero's tongue, and
 * is recycled when it leaves the screen. candyWithType sets up each launch: it picks the sprite,
 * start height, initial velocity and spin from normalized inputs or random ranges, and stores them
 * in an SSPhysicsAnimation. OnUpdate then steps that motion each frame, with time scaled by
 * candySpeed. It adds a pull toward the tongue tip while the hero's animation is "purple". Once
 * OnTriggerEnter marks a tongue hit, the candy stops moving and stretches with the tongue. A
 * missed candy updates the shared static score, combo and hero flags before going back to the
 * pool.
 */
using UnityEngine;

public class Candy : PooledGameObjectScript
{
	public int candyType = 0;
	
	public tk2dSprite candySprite;
	public tk2dSprite candyLightSprite;
	/// <summary>
	/// Used when candyWithType gets no positive speed. It scales every frame's time step, so 0.7
	/// runs the motion at 70% of real time.
	/// </summary>
	public const float kDefaultCandySpeed = 0.7f;
	/// <summary>
	/// Sentinel for "not given" in every candyWithType parameter, and the value offsetY holds after
	/// a reset; CandySetItem data uses the same -1.
	/// </summary>
	public const float kDefaultInputValue = -1;
	private float candySpeed;
	private const float oriPosition = -180;
	/// <summary>
	/// Installed as the constant downward acceleration at each launch.
	/// </summary>
	private const float kGravity = -400;
				
	float angularRotation = 0;
	/// <summary>
	/// Off-screen margin: a candy counts as gone once y drops below -100 or x passes Screen.width +
	/// 100.
	/// </summary>
	private const float MIN_Y = 100;
    private const float kPurplePowerRadius = 300.0f;
    /// <summary>
    /// Applied as an acceleration along the unit vector to the tongue tip, so the pull has the same
    /// strength at any distance.
    /// </summary>
    private const float kPurplePowerSuckingPower = 25000.0f;

	SSPhysicsAnimation physics = new SSPhysicsAnimation();
	private float offsetY = 0;
	private bool isHitTongue=false;
	/// <summary>
	/// Latched true once the candy comes within kPurplePowerRadius of the tip during purple. It
	/// stays set, and the pull continues, until the candy is reset, even if the hero leaves purple.
	/// </summary>
	bool seenTongue_ = false;

	public GameObject particleObj;
	public GameObject sub2ScoreObj;
	
	/// <summary>
	/// Limits the tongue-hit particle to one per launch; cleared by ResetBasicInfo.
	/// </summary>
	bool isGenParticle = false;

    private int mZIndex;
	
	void Start ()
	{
        // Taken once per object, not once per reuse, and handed back in OnDestroy.
        mZIndex = GameObjectPool.INSTANCE.TakeCandyZIndex();
        ResetBasicInfo();
	}

    private void ResetBasicInfo()
    {
        Vector3 zIndexVector3 = gameObject.transform.localPosition;
        zIndexVector3.z = mZIndex;
        gameObject.transform.localPosition = zIndexVector3;
        angularRotation = 0;
        isGenParticle = false;
        // Stays -1 until a tongue hit copies in the tongue's y scale.
        offsetY = kDefaultInputValue;
        isHitTongue = false;
        seenTongue_ = false;
    }

    protected override void OnGameObjectReused()
    {
        // A reused candy keeps its Z index but clears the previous launch's flags and zeroes all
        // velocities and accelerations.
        ResetBasicInfo();
        physics.ResetSelf();
    }
	
	private void OnRestartGame()
	{
		Destroy(gameObject);
	}
	
	protected override void OnUpdate() {
		// Leaving the screen ends the candy's life. Bad and power candies (the listed types) are
		// let go silently, while any other type counts as a miss.
		if (gameObject.transform.localPosition.y < -MIN_Y||gameObject.transform.localPosition.x>Screen.width+MIN_Y) {
            if(candyType!=GameConfig.kCandyTypeBad1 &&
               candyType!=GameConfig.kCandyTypeBad2 &&
               candyType!=GameConfig.kCandyTypeRedPower &&
               candyType!=GameConfig.kCandyTypePurplePower &&
               candyType!=GameConfig.kCandyTypeBluePower){
                StatisticModel.INSTANCE.AddAmount(1.0f , STCountType.COUNT_CANDY_MISSES);
                EatCandy.isLessTime = true;
                // A miss breaks the combo and sets EatCandy.isLessTime.
                EatCandy.comboNumber = 0;
				
				// Mode 1 adds penalties: hero and background flags, a -2 marker spawned 50 units
				// left of the candy at y 118, and a score drop clamped at zero, e.g. 1 becomes 0
				// and 5 becomes 3.
				if(GameManager.modeGame==1){
                    Hero.IsCandyMissed = true;
                    BackGround.isEartQuake = true;
					if (Hero.typeAnimation!="purple")//no point deduct for purple
					{
						Instantiate(sub2ScoreObj,new Vector3(transform.localPosition.x-50,118,transform.localPosition.z),Quaternion.identity);
						if(EatCandy.score>=2)
							EatCandy.score-=2;
						else
							EatCandy.score=0;
					}
				}
			}
            // Runs for every off-screen candy, whether or not it counted as a miss.
            DestroyOrPutOnPool();
		} else {
			// Once caught, the candy follows the tongue's current y scale each frame and is
			// stretched to 1/scale. A zero scale is skipped to avoid dividing by zero, and the
			// last stretch stays.
			if(isHitTongue){
				getOffsetY();
				if(offsetY!=0)
					gameObject.transform.localScale = new Vector3(1,1/offsetY,1);
			}

            float forceX = 0.0f;
            float forceY = 0.0f;
            if(Hero.typeAnimation=="purple")
            {
                float localDistanceX = Mathf.Abs(transform.localPosition.x - getTipPosition().x);
                float localDistanceY = Mathf.Abs(transform.localPosition.y - getTipPosition().y);
                // A cheap per-axis box test comes first, and the real distance is taken only
                // inside the 300-unit box. A candy at dx 250, dy 250 (distance about 354) passes
                // the box test but is still not caught.
                if (!seenTongue_ && localDistanceX < kPurplePowerRadius && localDistanceY < kPurplePowerRadius)
                {
                    float localDistance = Vector3.Distance(transform.localPosition, getTipPosition());
                    if (localDistance <= kPurplePowerRadius)
                    {
                        seenTongue_ = true;
                    }
                }
            }
            if (seenTongue_)
            {
                // Points from the candy to the tip. Normalize keeps the z passed in but leaves it
                // out of the length.
                Vector3 localDistanceVector = new Vector3
				(
					-transform.localPosition.x+getTipPosition().x,
					-transform.localPosition.y+getTipPosition().y,
					transform.localPosition.z
				);
			    localDistanceVector = Normalize(localDistanceVector);
                // e.g. a tip straight above gives (0, 25000).
                forceX = localDistanceVector.x * kPurplePowerSuckingPower;
                forceY = localDistanceVector.y * kPurplePowerSuckingPower;
            }
			// A caught candy no longer moves or spins on its own.
			if(isHitTongue==false){
				// Velocity is updated before position, so each step moves by the new velocity.
				// With candySpeed 0.7 and a 1/60 s frame, the step is about 0.0117 s.
				float timeTransition = Time.deltaTime * candySpeed;
				if (physics.linearAcceleration.x != 0) {
					physics.linearVelocity.x += physics.linearAcceleration.x * timeTransition;
				}
				if (physics.linearAcceleration.y != 0) {
					physics.linearVelocity.y += physics.linearAcceleration.y * timeTransition;
				}
				if (forceX != 0) {
					physics.linearVelocity.x += forceX * timeTransition;
				}
				if (forceY != 0) {
					physics.linearVelocity.y += forceY * timeTransition;
				}
				gameObject.transform.localPosition = new Vector3(
				gameObject.transform.localPosition.x + physics.linearVelocity.x * timeTransition,
				gameObject.transform.localPosition.y + physics.linearVelocity.y * timeTransition,
				gameObject.transform.localPosition.z);
				
				
				if (physics.angularAcceleration != 0) {
					physics.angularVelocity += physics.angularAcceleration * timeTransition;
				}
				// Adds the quaternion's z component and this frame's spin to the running
				// angularRotation, then writes the total as a z-axis Euler angle.
				angularRotation += (gameObject.transform.localRotation.z + physics.angularVelocity * timeTransition);
				gameObject.transform.localRotation = Quaternion.Euler(0, 0, angularRotation);
			}
		}
	}
	
	/// <summary>
	/// The shorter overloads pass -1 for every omitted value, so the speed and all positions and
	/// velocities fall back to defaults or random ranges.
	/// </summary>
	public void candyWithType(int candyType)
	{
		candyWithType(candyType, -1, -1, -1, -1, -1, -1, -1);
	}
	
	public void candyWithType(int candyType, float inputSpeed)
	{
		candyWithType(candyType, inputSpeed, -1, -1, -1, -1, -1, -1);
	}
	
	
	public void candyWithType(int candyType, float inputSpeed, float inputStartingY, float inputStartingYRandom, float inputForceY, float inputForceYRandom, float inputForceX, float inputForceXRandom)
	{
		this.candyType = candyType;
		
		// The glow is hidden first so a reused candy does not keep the previous type's light; only
		// point and life types turn it back on below.
		candyLightSprite.renderer.enabled = false;
		if(candyType == (int)CandyType.FiveInOne)
		{
			float iCandy11 = Random.value;
			float rIndex;
			
			// FiveInOne picks one of three sprite variants: a value below 0.33 gives 1, above 0.66
			// gives 2, otherwise 3.
			if(iCandy11 < 0.33f)
				rIndex = 1;
			else if(iCandy11 > 0.66f)
				rIndex = 2;
			else
				rIndex = 3;
		
			candySprite.SetSprite("candy11-" + rIndex);
		}
		else
		{
			candySprite.SetSprite("candy" + candyType);
		}
		candySprite.Build();
		
		if(candyType==GameConfig.kCandyTypePoint1||candyType==GameConfig.kCandyTypePoint2||candyType==GameConfig.kCandyTypePoint5||candyType==GameConfig.kCandyTypeLife1){
			candyLightSprite.renderer.enabled = true;
			candyLightSprite.SetSprite("candy" + candyType + "-light");
			candyLightSprite.Build();
		}
		
		// Every launch starts at the same x; only y and the velocities vary.
		float startingX = -192.5f;

		candySpeed = kDefaultCandySpeed;	
		if (inputSpeed != kDefaultInputValue && inputSpeed > 0) {
			candySpeed = inputSpeed;
		}
		
		float startingY;
		
		float y2 = 480.0f;
		float y1 = 128.0f;
		
		// Without input, y is uniform in 128..480. With input, the value is a fraction of the
		// 352-unit band: 0.5 with random 0.2 gives 105.6..246.4, shifted to 233.6..374.4.
		if (inputStartingY == kDefaultInputValue) {            
			startingY = Random.Range(y1, y2);
			gameObject.transform.localPosition = new Vector3(startingX,startingY, gameObject.transform.localPosition.z);
		} else {
			float startingYValue = inputStartingY;
			float startingYValueRandom = inputStartingYRandom;
			if (inputStartingYRandom == kDefaultInputValue) {
				startingYValueRandom = 0;
			}
			
			float screenHeightAvailable = y2 - y1;
			float min = (startingYValue - startingYValueRandom) * screenHeightAvailable;
			float max = (startingYValue + startingYValueRandom) * screenHeightAvailable;
			
			startingY = Random.Range(min, max);
			startingY += y1;
			
			gameObject.transform.localPosition = new Vector3(startingX,startingY, gameObject.transform.localPosition.z);
		}
		
		
		
		
		float forceYmax = 400.0f;
		float forceYmin = 320.0f;
		
		float forceY;
		// Same scheme over 320..400 with an 80-unit range: 0.9 ± 0.1 gives 64..80, then 384..400.
		if (inputForceY == kDefaultInputValue) {
			forceY = Random.Range(forceYmin, forceYmax);
		} else {
			float forceYAvg = inputForceY;
			float forceYRandom = inputForceYRandom;
			if (inputForceYRandom == kDefaultInputValue) {
				forceYRandom = 0;
			}
			float forceYRange = forceYmax - forceYmin;
			float min = (forceYAvg - forceYRandom) * forceYRange;
			float max = (forceYAvg + forceYRandom) * forceYRange;
			
			forceY = Random.Range(min, max);
			forceY += forceYmin;
		}
		
		float forceXmax = 500.0f;
		float forceXmin = 250.0f;
		
		float forceX;
		// Same scheme over 250..500 with a 250-unit range: 0.1 ± 0.1 gives 0..50, then 250..300.
		if (inputForceX == kDefaultInputValue) {
			forceX = Random.Range(forceXmin, forceXmax); 
		} else {
			float forceXAvg = inputForceX;
			float forceXRandom = inputForceXRandom;
			if (inputForceXRandom == kDefaultInputValue) {
				forceXRandom = 0;
			}
			float forceXRange = forceXmax - forceXmin;
			float min = (forceXAvg - forceXRandom) * forceXRange;
			float max = (forceXAvg + forceXRandom) * forceXRange;
			
			forceX = Random.Range(min, max);
			forceX += forceXmin;
		}
		
		float constraintYDiff = 384.0f;
		float adjustXRatio = 8.0f;
		float adjustYRatio = 2.3f;
		
		// Height correction: a start at y 320 gives yMultiFactor 1, so x velocity is scaled by
		// 0.875 and y by about 1.43. At y 128 the factor is 1.5, giving 0.8125 and about 1.65, so
		// lower starts are thrown harder upward and slightly slower sideways.
		float yMultiFactor = (768.0f - (gameObject.transform.localPosition.y - 320.0f)) / constraintYDiff - 1.0f;
		float velCorrectionRatio = 1.0f - yMultiFactor/adjustXRatio;
		float velCorrectionRatioY = yMultiFactor/adjustYRatio + 1;
		
		physics.linearVelocity.y = forceY*velCorrectionRatioY;
		
		// Weaker upward throws get more sideways speed: forceY 400 leaves x as is, and forceY 320
		// multiplies it by 1.16.
		float zoomConst = 1 + ((forceYmax - forceY)/500 );
		
		physics.linearVelocity.x = forceX*velCorrectionRatio*zoomConst;
		
		physics.linearAcceleration.y = kGravity;
		float angularAccRange = 60;
        // Point candies spin up to four times faster: up to ±240 degrees per second of scaled time
        // instead of ±60.
        if (candyType == GameConfig.kCandyTypePoint1 || candyType == GameConfig.kCandyTypePoint2 || candyType == GameConfig.kCandyTypePoint5)
		{
			angularAccRange *= 4;
		}
		float angularAcc = Random.Range(-1f, 1f) * angularAccRange;
		
		physics.angularVelocity = angularAcc;
	}
	
	void bounce()
	{
		physics.linearVelocity.x = -physics.linearVelocity.x / 2;
		physics.linearVelocity.y = 0;
		physics.linearVelocity.y=Random.Range(150f,200f);
	}
	
	public int getCandyType()
	{
		return candyType;
	}
	
	void OnTriggerEnter(Collider obj)
	{
		// A tongue catches the candy only when the candy is right of x 0 and the tongue's y scale
		// is positive. Repeated triggers only refresh the offset and rotation.
		if(obj.tag == "Tongue")
		{
			if(transform.localPosition.x>0){
				if(Tongue.Instance.gameObject.transform.localScale.y>0){
					if(!isGenParticle)
					{
						isGenParticle=true;
						Instantiate(particleObj,transform.localPosition,Quaternion.identity);
					}
					// Set upright so the stretch applied in OnUpdate runs along the vertical.
					gameObject.transform.localRotation = Quaternion.Euler(0,0,0);	
					getOffsetY();	
					isHitTongue=true;
				}
			}
		}
	}
	
	void getOffsetY(){
		offsetY=Tongue.Instance.tongueObj.transform.localScale.y;
	}
	
	/// <summary>
	/// The tongue tip is the hero's position plus (50, 53), raised 500 units per unit of tongue y
	/// scale. Its z copies the candy's, so distances to it ignore depth.
	/// </summary>
	public Vector3 getTipPosition(){
		return new Vector3 (
			0,
			0,
			0
		){
			x = GameObjectCacher.INSTANCE.GetCachedGameObject(CachedGameObjectName.HERO).transform.localPosition.x + 50,
			y = GameObjectCacher.INSTANCE.GetCachedGameObject(CachedGameObjectName.HERO).transform.localPosition.y + 53 + 500*Tongue.Instance.tongueObj.transform.localScale.y,
			z = transform.localPosition.z
		};
	}
	
	/// <summary>
	/// Scales x and y to unit length in the plane and keeps z; e.g. (3, 4, z) gives (0.6, 0.8, z).
	/// </summary>
	public Vector3 Normalize(Vector3 pPoint){
		float inverseLength = 1.0f/Mathf.Sqrt(pPoint.x*pPoint.x + pPoint.y*pPoint.y);
		return new Vector3(inverseLength*pPoint.x, inverseLength*pPoint.y, pPoint.z);
	}

    protected override void OnGamObjectPutOnPool()
    {
        // Detaches from any parent while pooled.
        gameObject.transform.parent = null;
    }

    private void OnDestroy()
    {
        // The pool may already be destroyed, so the index is returned only if the pool still
        // exists.
        if (GameObjectPool.INSTANCE != null)
        {
            GameObjectPool.INSTANCE.UnTakeCandyZIndex(mZIndex);
        }
    }
}
