/*
 * Countdown timer that advances on each OnGUI call by real elapsed clock time, using fields
 * inherited from CountDownTimer.
 */
using UnityEngine;
using System;

public class CountDownTimerV2:CountDownTimer
{
    private double mTimeStepMiliSeconds;
    private double mStepMiliSecsCounter;
    public CountDownTimerV2()
    {

    }

    public override void ConstructBaseInfo(string timerName, float startHours, float timeStepSeconds)
    {
        base.ConstructBaseInfo(timerName,startHours,timeStepSeconds);
        mTimeStepMiliSeconds = timeStepSeconds * 1000;
    }

    public void OnGUI()
    {
        mDateTimeTemp = DateTime.Now;
        mStepMiliSecsCounter = mDateTimeTemp.Subtract(mPrevDateTime).TotalMilliseconds;
        // Below the step, nothing changes and mPrevDateTime is kept, so elapsed time builds up.
        // For example, with a 1 s step, 1500 ms elapsed takes 1.5 s off the remaining time.
        if (mStepMiliSecsCounter >= mTimeStepMiliSeconds)
        {
            RefreshTimeAndUI();
            mRestTimeSecs -= (mStepMiliSecsCounter) / 1000.0;
            if (mRestTimeSecs >= 0)
            {
                RefreshTimeAndUI();
            }
            else
            {
                // Once the remaining time goes negative, the timer stops at 0.
                StopTimer(0);
            }
            mPrevDateTime = mDateTimeTemp;
        } else
        {
            mStepMiliSecsCounter = 0;
        }
    }

}
