/*
 * Lets the V2 timer tick from OnGUI only between OnPauseGame and OnResumeGame.
 */
using UnityEngine;

public abstract class BaseTimerScriptV2:BaseTimerScript<CountDownTimerV2>
{
    private bool mIsTimerRunOnGUI;
    protected void OnResumeGame()
    {
        mIsTimerRunOnGUI = false;
    }

    protected void OnPauseGame()
    {
        mIsTimerRunOnGUI = true;
    }

    protected void OnGUI()
    {
        if(mIsTimerRunOnGUI)
        {
            TIMER.OnGUI();
        }
    }

}
