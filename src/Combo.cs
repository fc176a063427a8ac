using System.Collections;
using UnityEngine;

/// <summary>
/// Polls EatCandy every frame. Once comboNumber exceeds BEGIN_COMBO, it shows the combo count and
/// the multiplier sprite and records the highest combo. Whenever EatCandy.addCombo is raised, it
/// counts the combo in the statistics and in GameManager.comboPrf, and plays a shrink-and-grow
/// pulse on the multiplier. MAX_COMBO is static and is reset when this component starts.
/// </summary>
public class Combo : MonoBehaviour
{
    private const int BEGIN_COMBO = 5;

    public tk2dSprite comboSprite;
    public tk2dSprite bgMultiSprite;
    public tk2dTextMesh comboNumber;
    public tk2dSprite multiSprite;
    public static int MAX_COMBO = 0;

    void Start()
    {
        visibleCombo(false);
        MAX_COMBO = 0;
    }

    void OnRestartGame()
    {
        visibleCombo(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The count is shown one lower than comboNumber, so a comboNumber of 6 shows "5".
        // MAX_COMBO stores the raw value.
        if (EatCandy.comboNumber > BEGIN_COMBO)
        {
            visibleCombo(true);
            setCombo(EatCandy.comboNumber - 1);
            getMultiplier(EatCandy.comboNumber - 1);
            if (MAX_COMBO < EatCandy.comboNumber)
            {
                MAX_COMBO = EatCandy.comboNumber;
            }
        }
        else
        {
            visibleCombo(false);
        }

        if (EatCandy.addCombo)
        {
            StatisticModel.INSTANCE.AddAmount(1f, STCountType.COUNT_COMBOS);
            GameManager.comboPrf += 1;
            print("GameManager.comboPrf  " + GameManager.comboPrf);
            // This path uses the raw comboNumber, while the display path above uses comboNumber -
            // 1. Near a threshold the two can differ.
            getMultiplier(EatCandy.comboNumber);
            StartCoroutine(multiSpriteAnimation());
        }
    }

    public void visibleCombo(bool visible)
    {
        if (visible)
        {
            this.comboSprite.renderer.enabled = true;
            this.comboNumber.renderer.enabled = true;
            this.multiSprite.renderer.enabled = true;
        }
        else
        {
            this.comboSprite.renderer.enabled = false;
            this.comboNumber.renderer.enabled = false;
            this.multiSprite.renderer.enabled = false;
        }
    }

    void setCombo(int pNumber)
    {
        comboNumber.text = pNumber.ToString();
        comboNumber.Commit();
    }

    IEnumerator multiSpriteAnimation()
    {
        // StartCoroutine runs up to the first yield immediately, so the flag is cleared in the
        // same frame. Without this, Update would start a new pulse every frame.
        EatCandy.addCombo = false;
        float scale = 20f;
        this.bgMultiSprite.renderer.enabled = true;
        // Scale steps from 20 down to 18 in ten 0.2 steps, then back to 20, about 0.01 s per step.
        // The background sprite is shown only during the pulse.
        for (int i = 0; i < 10; ++i)
        {
            yield return new WaitForSeconds(0.01f);
            scale -= 0.2f;
            this.multiSprite.transform.localScale = new Vector3(scale, scale, 1);
        }

        for (int i = 0; i < 10; ++i)
        {
            yield return new WaitForSeconds(0.01f);
            scale += 0.2f;
            this.multiSprite.transform.localScale = new Vector3(scale, scale, 1);
        }

        this.bgMultiSprite.renderer.enabled = false;
    }

    /// <summary>
    /// Thresholds are tested from highest down, so the largest one reached wins. Below
    /// multiplier2Combo the sprite is left as it was.
    /// </summary>
    void getMultiplier(int pCombo)
    {
        if (pCombo >= GameConfig.multiplier8Combo)
        {
            multiSprite.SetSprite("x8");
        }
        else if (pCombo >= GameConfig.multiplier7Combo)
        {
            multiSprite.SetSprite("x7");
        }
        else if (pCombo >= GameConfig.multiplier6Combo)
        {
            multiSprite.SetSprite("x6");
        }
        else if (pCombo >= GameConfig.multiplier5Combo)
        {
            multiSprite.SetSprite("x5");
        }
        else if (pCombo >= GameConfig.multiplier4Combo)
        {
            multiSprite.SetSprite("x4");
        }
        else if (pCombo >= GameConfig.multiplier3Combo)
        {
            multiSprite.SetSprite("x3");
        }
        else if (pCombo >= GameConfig.multiplier2Combo)
        {
            multiSprite.SetSprite("x2");
        }
    }
}
