/*
 * Shows a meal banner ("double", "triple" or "super") picked by loadMode. The banner holds for 0.5
 * s, fades out, and destroys itself. A pause destroys it at once.
 */
using System.Collections;
using UnityEngine;

public class CandyMode : MonoBehaviour
{
    private const float timeStep = 0.02f;

    private const float TIME_CYCLE = 0.5f;

    private const float SPEED_MOVE = 120;

    private const float DECREASE_TIME = 0.05f;

    private const int MAX_LOOP = 20;

    public tk2dSprite candyModeSprite;

    public CandyMode()
    {
    }

    public void loadMode(int mode)
    {
        // An unknown mode leaves the prefab's sprite unchanged, but the fade and destroy still
        // run.
        switch (mode)
        {
            case GameConfig.doubleMeal:
                candyModeSprite.SetSprite("double-meal");
                break;
            case GameConfig.tripleMeal:
                candyModeSprite.SetSprite("triple-meal");
                break;
            case GameConfig.superMeal:
                candyModeSprite.SetSprite("super-meal");
                break;
        }

        StartCoroutine(lifeCycle());
    }

    private IEnumerator lifeCycle()
    {
        float alpha = 1.0f;
        yield return new WaitForSeconds(TIME_CYCLE);
        // Twenty steps of 0.05 take alpha from 1 to about 0. Each step waits 0.02 s before
        // applying its value, so the first visible alpha is 0.95 and the fade lasts about 0.4 s
        // plus frame time.
        for (int i = 0; i < MAX_LOOP; ++i)
        {
            alpha -= DECREASE_TIME;
            yield return new WaitForSeconds(timeStep);
            candyModeSprite.color = new Color(1, 1, 1, alpha);
        }

        Destroy(this.gameObject);
    }

    private void OnPauseGame()
    {
        Destroy(this.gameObject);
    }
}
