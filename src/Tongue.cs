/*
 * Drives the hero's tongue. fireTongue stretches tongueObj in steps of 2 and pulls it back.
 * Candies touching it near the hero are reparented onto this object and their types recorded. Once
 * this object's y scale reaches zero, Update scores the catch as a normal, double, triple or super
 * meal. A web hit stops all coroutines and freezes the tongue until Update sees both isResume and
 * isHitWeb and runs resumeTongue. Many fields are static and shared with other classes, and Awake
 * keeps a single Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tongue : MonoBehaviour
{
    /// <summary>
    /// Half-width of the catch band around the hero's x. With the hero at 400, a candy must lie
    /// between 250 and 550.
    /// </summary>
    private const float RADIUS_LENGTH = 150f;

    /// <summary>
    /// Seconds per extension step and per retraction step, so retracting runs about four times
    /// faster.
    /// </summary>
    private const float delayTongueIncrease = 0.025f;
    private const float delayTongueDecrease = 0.006f;

    /// <summary>
    /// MAX_SCALE is the numerator that makes normal and fast shots reach the same length, and it is
    /// also resumeTongue's step limit.
    /// </summary>
    private const int MAX_SCALE = 8;
    private const int MAX_SCALE_FAST = 5;


    /// <summary>
    /// In pauseTongue, the step loops skip their work without waiting. fireTongue and resumeTongue
    /// each refuse a second run of their own kind, and resetTongue marks a finished shot.
    /// </summary>
    public enum STATE
    {
        pauseTongue,
        fireTongue,
        resumeTongue,
        resetTongue
    }

    /// <summary>
    /// Compared with the caught count to pick the meal. Anything above candyForTripleMeal is a
    /// super meal.
    /// </summary>
    public const int candyForNormalMeal = 1;
    public const int candyForDoubleMeal = 2;
    public const int candyForTripleMeal = 3;

    public GameObject tongueObj;
    /// <summary>
    /// Current length in units of 2 per step. remainTongueSize mirrors it so that a web freeze and
    /// resumeTongue can continue from where the tongue stopped.
    /// </summary>
    public static int tongueSize;
    public static bool isHitWeb;
    public static bool isResume;
    /// <summary>
    /// Catching is only possible while this is true. Set when a shot starts, and cleared after
    /// scoring or after an empty shot.
    /// </summary>
    public static bool eatByTongue;
    public static bool choseEatCandy;

    int remainTongueSize;
    int TONGUE_SIZE;

    public GameObject heroObj;


    public static Tongue Instance;

    /// <summary>
    /// Types of the candies caught in the current shot. Its Count picks the meal and its contents
    /// the score. It is emptied when a shot starts and after scoring.
    /// </summary>
    ArrayList candyList = new ArrayList();

    public STATE tongueState { get; set; }

    void Start()
    {
        // The statics outlive this object, so a new tongue resets them.
        tongueSize = 0;
        eatByTongue = false;
        choseEatCandy = false;
        tongueState = STATE.resetTongue;
        candyList.Clear();
    }

    void Awake()
    {
        // A newer tongue replaces the older one: the previous Instance's whole GameObject is
        // destroyed first.
        if (Instance)
        {
            Destroy(Instance.gameObject);
        }

        Instance = this;
    }


    // Update is called once per frame
    void Update()
    {
        // Both flags must be set. They are cleared before resuming so that the next frame does not
        // start a second resume.
        if (isResume && isHitWeb)
        {
            isResume = false;
            isHitWeb = false;
            Hero.resumeAnimation = true;

            StartCoroutine(resumeTongue());
        }

        if (candyList.Count > 0)
        {
            // Scoring waits until this object's y scale is zero or below, meaning the shot is
            // over. Clearing the list then ensures each catch is scored once.
            if (transform.localScale.y <= 0)
            {
                checkCandyMode();
                candyList.Clear();
                eatByTongue = false;
            }
        }
    }

    /// <summary>
    /// Coroutine that extends, then retracts, the tongue. fast uses 5 steps instead of 8, and delay
    /// holds it at full length for 1.5 s. A call during a shot that is already firing returns at
    /// once.
    /// </summary>
    public IEnumerator fireTongue(bool fast, bool delay)
    {
        if (tongueState == STATE.fireTongue)
        {
            yield break;
        }

        // The shot is counted in the statistics even if it catches nothing.
        candyList.Clear();
        eatByTongue = true;
        StatisticModel.INSTANCE.AddAmount(1.0f, STCountType.COUNT_TONGUE_FIRES);

        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.fireTongeAudio_stretch1);

        if (fast)
        {
            TONGUE_SIZE = 5;
        }
        else
        {
            TONGUE_SIZE = 8;
        }

        if (tongueState != STATE.fireTongue)
        {
            tongueState = STATE.fireTongue;
            // The start index is read once, so a tongue that already has length takes fewer steps.
            // A normal shot from zero takes 8 steps, bringing tongueSize to 16 and y to 0.08 × 16
            // × 8 / 8 = 1.28. A fast shot takes 5 steps to 10, giving 0.08 × 10 × 8 / 5 = 1.28:
            // the same length, sooner.
            for (int i = remainTongueSize; i < TONGUE_SIZE; ++i)
            {
                // While paused, an iteration neither grows nor waits, so the rest of the loop
                // finishes in the same frame.
                if (tongueState != STATE.pauseTongue)
                {
                    tongueSize = tongueSize + 2;
                    remainTongueSize = tongueSize;
                    tongueObj.transform.localScale = new Vector3(1, 0.08f * tongueSize * MAX_SCALE / TONGUE_SIZE,
                        transform.localScale.z);
                    yield return new WaitForSeconds(delayTongueIncrease);
                }
            }

            if (delay)
            {
                yield return new WaitForSeconds(1.5f);
            }

            for (int i = TONGUE_SIZE; i > 0; --i)
            {
                // The tongueSize > 0 test keeps the length from going negative when extension was
                // cut short.
                if (tongueState != STATE.pauseTongue && tongueSize > 0)
                {
                    tongueSize = tongueSize - 2;
                    remainTongueSize = tongueSize;
                    tongueObj.transform.localScale = new Vector3(1, 0.08f * tongueSize * MAX_SCALE / TONGUE_SIZE,
                        transform.localScale.z);
                    yield return new WaitForSeconds(delayTongueDecrease);
                }
            }

            // A shot that caught nothing counts as a miss for the stats and for the mission
            // counter, and ends the shot, so the mouth's own catches score again.
            if (tongueState != STATE.pauseTongue)
            {
                tongueSize = 0;
                tongueState = STATE.resetTongue;

                if (candyList.Count == 0)
                {
                    GameManager.tongueOutPrf++;
                    DataBase.Instance.missionValue.TongueOut_200++;
                    eatByTongue = false;
                }
            }
        }
    }

    private void pauseTongue()
    {
        tongueState = STATE.pauseTongue;
    }

    /// <summary>
    /// Finishes a shot that a web stopped. The scale is 0.08 × remainTongueSize, without the
    /// MAX_SCALE / TONGUE_SIZE factor. Example: from 4, it takes 4 steps to 12 (y 0.96), then 6
    /// steps back to 0.
    /// </summary>
    IEnumerator resumeTongue()
    {
        if (tongueState != STATE.resumeTongue)
        {
            tongueState = STATE.resumeTongue;
            for (int i = remainTongueSize; i < MAX_SCALE; ++i)
            {
                if (tongueState != STATE.pauseTongue)
                {
                    remainTongueSize = remainTongueSize + 2;
                    tongueObj.transform.localScale = new Vector3(1, 0.08f * remainTongueSize, transform.localScale.z);
                    yield return new WaitForSeconds(delayTongueIncrease);
                }
            }

            for (int i = MAX_SCALE; i > 0; --i)
            {
                if (tongueState != STATE.pauseTongue && remainTongueSize > 0)
                {
                    remainTongueSize = remainTongueSize - 2;
                    tongueObj.transform.localScale = new Vector3(1, 0.08f * remainTongueSize, transform.localScale.z);
                    yield return new WaitForSeconds(delayTongueDecrease);
                }
            }


            // Zeroing the length and resetting the state lets the next fireTongue run.
            tongueSize = 0;
            tongueState = STATE.resetTongue;
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Candy")
        {
            Candy candy = (Candy)obj.gameObject.GetComponent("Candy");
            // A candy is caught only while the tongue has length and a shot is open, and only if
            // its x is positive and within RADIUS_LENGTH of the hero's. Reparenting makes it
            // travel with the tongue.
            if (transform.localScale.y > 0 && eatByTongue)
            {
                if (obj.gameObject.transform.localPosition.x > heroObj.transform.localPosition.x - RADIUS_LENGTH)
                {
                    if (obj.gameObject.transform.localPosition.x < heroObj.transform.localPosition.x + RADIUS_LENGTH)
                    {
                        if (obj.gameObject.transform.localPosition.x > 0)
                        {
                            if (transform.localScale.y > 0)
                            {
                                obj.gameObject.transform.parent = gameObject.transform;
                                candyList.Add(candy.getCandyType());

                                choseEatCandy = true;
                                // The sound follows the catch so far, so each further candy in a
                                // shot plays the next pitch level.
                                CheckAmountOfCandyAndPlaySound();
                            }   
                        }
                    }
                }
            }
        }

        if (obj.tag == "LadyBug")
        {
            // Ladybugs are only carried on tongueObj. They add nothing to the catch.
            obj.gameObject.transform.parent = tongueObj.transform;
        }

        if (obj.tag == "Web")
        {
            if (Hero.typeAnimation != "spider")
            {
                int rand = UnityEngine.Random.Range(0, 3);
                // When the hero's animation is not "spider", the first clause is already true, so
                // the web always catches the tongue here.
                if (Hero.typeAnimation != "spider" || ((Hero.typeAnimation == "obstacles") && ((rand == 3) &&
                      (tongueState != STATE.resetTongue) && (remainTongueSize > 0))))
                {
                    GameCenter.webbed_tongue++;

                    // Pausing, then stopping every coroutine on this component, halts fireTongue
                    // or resumeTongue mid-run. The tongue is redrawn at the length it had reached,
                    // and isHitWeb waits for Update to resume it.
                    pauseTongue();
                    StopAllCoroutines();
                    isHitWeb = true;
                    Debug.Log("remain :" + remainTongueSize);
                    tongueObj.transform.localScale =
                        new Vector3(1, 0.08f * remainTongueSize * MAX_SCALE / TONGUE_SIZE, transform.localScale.z);
                }
            }
        }
    }

    /// <summary>
    /// Sums each caught candy's base value times the combo multiplier at scoring time. Types other
    /// than the four listed add nothing. Example: two Point1 candies at multiplier 3 give 2 ×
    /// scoreForPoint1 × 3.
    /// </summary>
    int getScoreMode()
    {
        int score = 0;
        for (int i = 0; i < candyList.Count; i++)
        {
            if ((int)candyList[i] == GameConfig.kCandyTypePoint1)
            {
                score += GameConfig.scoreForPoint1 * getMultiplier(EatCandy.comboNumber);
            }
            else if ((int)candyList[i] == GameConfig.kCandyTypePoint5)
            {
                score += GameConfig.scoreForPoint5 * getMultiplier(EatCandy.comboNumber);
            }
            else if ((int)candyList[i] == GameConfig.kCandyTypePoint2)
            {
                score += GameConfig.scoreForPoint2 * getMultiplier(EatCandy.comboNumber);
            }
            else if ((int)candyList[i] == GameConfig.kCandyTypeJelly1)
            {
                score += GameConfig.scoreForJelly * getMultiplier(EatCandy.comboNumber);
            }
        }

        return score;
    }

    /// <summary>
    /// Compares every pair without stopping early. True when all caught candies share one type,
    /// including for empty or single-item lists.
    /// </summary>
    bool checkMeal()
    {
        bool isSameType = true;
        int candyType = 0;
        for (int j = 0; j < candyList.Count; ++j)
        {
            candyType = (int)candyList[j];
            for (int i = j + 1; i < candyList.Count; i++)
            {
                if (candyType != (int)candyList[i])
                {
                    isSameType = false;
                }
            }
        }

        return isSameType;
    }

    public void CheckAmountOfCandyAndPlaySound()
    {
        // One candy plays the plain success clip; two, three and more than three play it at pitch
        // levels 1, 2 and 3.
        if (candyList.Count == candyForNormalMeal)
        {
            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.hitCandyAudio_candy_success);
        }
        else if (candyList.Count == candyForDoubleMeal)
        {
            PlaySound(1);
        }
        else if (candyList.Count == candyForTripleMeal)
        {
            PlaySound(2);
        }


        if (candyList.Count > candyForTripleMeal)
        {
            PlaySound(3);
        }
    }

    /// <summary>
    /// Scores a finished shot by its size; an empty list scores nothing. Two or more candies also
    /// bump meal counters, show a meal banner and, in time attack, add a bonus banner and 3
    /// seconds. Mixed types are multiplied by 2, 3 or 5, while a single type keeps the plain value.
    /// Example: Point1 plus Point5 as a double meal at multiplier 1 gives (scoreForPoint1 +
    /// scoreForPoint5) × 2.
    /// </summary>
    void checkCandyMode()
    {
        if (candyList.Count == candyForNormalMeal)
        {
            getScore(getScoreMode());
        }

        if (candyList.Count == candyForDoubleMeal)
        {
            GameManager.doubleMealPrf++;
            DataBase.Instance.missionValue.DoubleMealFiveTime++;
            StatisticModel.INSTANCE.AddAmount(1.0f, STCountType.COUNT_MEAL_DOUBLE);
            genMealMode(GameConfig.doubleMeal);
            if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK)
            {
                genTimeMode(BonusTime.HAPPY_HOUR);
                increaseTime(3);
            }

            if (checkMeal())
            {
                getScore(getScoreMode());
            }
            else
            {
                getScore(getScoreMode() * candyForDoubleMeal);
            }
        }
        else if (candyList.Count == candyForTripleMeal)
        {
            // This mission reward is granted and saved only the first time.
            if (!DataBase.Instance.missionValue.TripleMealOnce)
            {
                DataBase.Instance.missionValue.TripleMealOnce = true;
                DataBase.Instance.missionValue.activePoint += 5;
                DataBase.Instance.SaveMissionValues();
            }

            GameManager.tripleMealPrf++;
            StatisticModel.INSTANCE.AddAmount(1f, STCountType.COUNT_MEAL_TRIPLE);
            genMealMode(GameConfig.tripleMeal);
            if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK)
            {
                genTimeMode(BonusTime.HAPPY_HOUR);
                increaseTime(3);
            }

            if (checkMeal())
            {
                getScore(getScoreMode());
            }
            else
            {
                getScore(getScoreMode() * candyForTripleMeal);
            }
        }
        else if (candyList.Count > candyForTripleMeal)
        {
            GameManager.superMealPrf++;
            StatisticModel.INSTANCE.AddAmount(1f, STCountType.COUNT_MEAL_SUPER);
            genMealMode(GameConfig.superMeal);
            if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK)
            {
                genTimeMode(BonusTime.HAPPY_HOUR);
                increaseTime(3);
            }

            if (checkMeal())
            {
                getScore(getScoreMode());
            }
            else
            {
                getScore(getScoreMode() * 5);
            }
        }
    }


    void PlaySound(int mealLevel)
    {
        // Pitch rises with the catch size. For example, level 1 gives 1.1 and level 3 gives 1.3.
        float pitch = 1.0f + mealLevel * 0.1f;

        // Each level stops the main source and the other two pitched sources, so only the newest
        // pitched clip is heard. A second clip plays after it in every case.
        if (mealLevel == 1)
        {
            AudioManager.Instance.audioSourceSound.Stop();
            AudioManager.Instance.audioSource2.Stop();
            AudioManager.Instance.audioSource3.Stop();
            AudioManager.Instance.PlayOneShotWithClip1(AudioManager.Instance.hitCandyAudio_candy_success, pitch);
        }
        else if (mealLevel == 2)
        {
            AudioManager.Instance.audioSourceSound.Stop();
            AudioManager.Instance.audioSource1.Stop();
            AudioManager.Instance.audioSource3.Stop();
            AudioManager.Instance.PlayOneShotWithClip2(AudioManager.Instance.hitCandyAudio_candy_success, pitch);
        }
        else
        {
            AudioManager.Instance.audioSourceSound.Stop();
            AudioManager.Instance.audioSource1.Stop();
            AudioManager.Instance.audioSource2.Stop();
            AudioManager.Instance.PlayOneShotWithClip3(AudioManager.Instance.hitCandyAudio_candy_success, pitch);
        }

        AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.countdown_finished);
    }

    void genMealMode(int mode)
    {
        Vector3 pos = new Vector3(526.7986f, 429.0266f, -0.1f);
        // Spawns the banner prefab from the pool at a fixed spot and starts it through loadMode,
        // which picks its sprite and lifetime.
        GameObject candyModeObj =
            (GameObject) Instantiate(GameObjectPool.INSTANCE.CandyMode, pos, Quaternion.identity);
        CandyMode candyMode = (CandyMode) candyModeObj.GetComponent("CandyMode");
        candyMode.loadMode(mode);
    }

    void genTimeMode(int mode)
    {
        Vector3 pos = new Vector3(515.7427f, 537.2816f, -0.1f);
        GameObject timeModeObj =
            (GameObject) Instantiate(GameObjectPool.INSTANCE.TimeMode, pos, Quaternion.identity);
        TimeMode timeMode = (TimeMode) timeModeObj.GetComponent("TimeMode");
        timeMode.loadMode(mode);
    }

    void decreaseTime(int pTime)
    {
        // Clamps at zero: with 2 seconds left, taking 3 leaves 0.
        if (GameManager.timeAttack <= pTime)
        {
            GameManager.timeAttack = 0;
        }
        else
        {
            GameManager.timeAttack -= pTime;
        }
    }

    void increaseTime(int pTime)
    {
        // Adds only while time remains, so an expired clock stays at zero.
        if (GameManager.timeAttack > 0)
        {
            GameManager.timeAttack += pTime;
        }
    }

    void getScore(int pScore)
    {
        // Every score goes both to EatCandy.score and to the score statistics.
        EatCandy.score += pScore;
        StatisticModel.INSTANCE.AddAmount(pScore, STCountType.COUNT_SCORES);
    }

    int getMultiplier(int pCombo)
    {
        int multi = 0;
        // Thresholds are tested from highest down, so the largest one reached wins. Below
        // multiplier2Combo the multiplier is 1.
        if (pCombo >= GameConfig.multiplier8Combo)
        {
            multi = 8;
        }
        else if (pCombo >= GameConfig.multiplier7Combo)
        {
            multi = 7;
        }
        else if (pCombo >= GameConfig.multiplier6Combo)
        {
            multi = 6;
        }
        else if (pCombo >= GameConfig.multiplier5Combo)
        {
            multi = 5;
        }
        else if (pCombo >= GameConfig.multiplier4Combo)
        {
            multi = 4;
        }
        else if (pCombo >= GameConfig.multiplier3Combo)
        {
            multi = 3;
        }
        else if (pCombo >= GameConfig.multiplier2Combo)
        {
            multi = 2;
        }
        else
        {
            multi = 1;
        }

        return multi;
    }

    void OnDestroy()
    {
        // Clears the static reference so that later code does not see a destroyed tongue, unless a
        // newer tongue already took it.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
