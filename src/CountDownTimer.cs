using System;
using UnityEngine;

/// <summary>
/// Counts a cycle of a given number of hours down on the wall clock, in steps of a given number of
/// seconds. It is either in free mode (stopped) or in count-down mode (running). When a cycle ends
/// OnStoppingCountingTime is raised and the timer goes back to free mode, or starts the next cycle
/// when IsTimerAutoRestart is set. The owner script forwards its Unity callbacks to it. On disable,
/// pause, destroy and quit the state is saved under "CountDownTimer_" + name + "_LastSavedDate"
/// (a DateTime string) and "_LastRestTime" (the seconds left, 0 when stopped); on enable, start
/// and resume it is read back, so time passed meanwhile counts. Whole cycles that ended meanwhile
/// go to OnSavedTimeCyclePassed, which returns false to stop the timer.
/// </summary>
public class CountDownTimer
{
	public event Action OnEnterFreeMode;
	public event Action OnEnterCountDownMode;
	public event Action OnCountingTimeDown;
	public event Action OnStoppingCountingTime;
	public event Func<int, bool> OnSavedTimeCyclePassed;

	public bool IsTimerAutoRestart { get; set; }

	// Parts of the rest time, set by RefreshTimeAndUI.
	public int DAY { get; private set; }
	public int HOUR { get; private set; }
	public int MINUTE { get; private set; }
	public int SECOND { get; private set; }

	protected DateTime mDateTimeTemp;
	/// <summary>
	/// The moment mRestTimeSecs was last brought up to date.
	/// </summary>
	protected DateTime mPrevDateTime;
	protected double mRestTimeSecs;

	private string mTimerName;
	private double mCycleSecs;
	private double mTimeStepSecs;
	private bool mIsTimerRunning;
	/// <summary>
	/// True while the live state is the current one; false once it has been saved, until it is
	/// read back.
	/// </summary>
	private bool mIsStateLoaded;

	public virtual void ConstructBaseInfo(string timerName, float startHours, float timeStepSeconds)
	{
		mTimerName = timerName;
		mCycleSecs = startHours * 3600f;
		mTimeStepSecs = timeStepSeconds;
		mRestTimeSecs = mCycleSecs;
		mPrevDateTime = DateTime.Now;
	}

	#region Callbacks forwarded by the owner script
	public void Start()
	{
		LoadSavedState();
	}

	public void OnEnable()
	{
		LoadSavedState();
	}

	public void LateUpdate()
	{
		if (!mIsStateLoaded)
		{
			return;
		}

		mDateTimeTemp = DateTime.Now;
		if (!mIsTimerRunning)
		{
			mPrevDateTime = mDateTimeTemp;
			return;
		}

		double passedSecs = mDateTimeTemp.Subtract(mPrevDateTime).TotalSeconds;
		if (passedSecs >= mTimeStepSecs)
		{
			mPrevDateTime = mDateTimeTemp;
			mRestTimeSecs -= passedSecs;
			if (mRestTimeSecs > 0)
			{
				RefreshTimeAndUI();
			}
			else
			{
				StopTimer(0);
			}
		}
	}

	public void OnDisable()
	{
		SaveState();
	}

	public void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			SaveState();
		}
		else
		{
			LoadSavedState();
		}
	}

	public void OnDestroy()
	{
		SaveState();
	}

	public void OnApplicationQuit()
	{
		SaveState();
	}
	#endregion

	/// <summary>
	/// Starts counting from the current rest time, or stops counting; nothing happens when the
	/// timer is already in that state.
	/// </summary>
	public void SetTimerState(bool isRunning)
	{
		if (mIsTimerRunning == isRunning)
		{
			return;
		}

		mIsTimerRunning = isRunning;
		if (isRunning)
		{
			mPrevDateTime = DateTime.Now;
			RefreshTimeAndUI();
			if (OnEnterCountDownMode != null)
			{
				OnEnterCountDownMode();
			}
		}
		else
		{
			if (OnEnterFreeMode != null)
			{
				OnEnterFreeMode();
			}
		}
	}

	public bool GetTimerState()
	{
		return mIsTimerRunning;
	}

	/// <summary>
	/// Sets the rest time back to a whole cycle.
	/// </summary>
	public void ResetTimer()
	{
		mRestTimeSecs = mCycleSecs;
		mPrevDateTime = DateTime.Now;
	}

	/// <summary>
	/// Seconds left in the running cycle; 0 when stopped.
	/// </summary>
	public int GetRestTimeSecs()
	{
		return mIsTimerRunning ? (int)mRestTimeSecs : 0;
	}

	/// <summary>
	/// Splits the rest time into DAY, HOUR, MINUTE and SECOND and raises OnCountingTimeDown.
	/// </summary>
	protected void RefreshTimeAndUI()
	{
		int restSecs = Mathf.Max(0, (int)mRestTimeSecs);
		DAY = restSecs / 86400;
		HOUR = restSecs % 86400 / 3600;
		MINUTE = restSecs % 3600 / 60;
		SECOND = restSecs % 60;
		if (OnCountingTimeDown != null)
		{
			OnCountingTimeDown();
		}
	}

	/// <summary>
	/// Ends the cycle showing restSecs, then starts the next cycle when IsTimerAutoRestart is set,
	/// else goes to free mode unless a handler of OnStoppingCountingTime has started it again.
	/// </summary>
	protected void StopTimer(int restSecs)
	{
		mRestTimeSecs = restSecs;
		RefreshTimeAndUI();
		mIsTimerRunning = false;
		mRestTimeSecs = mCycleSecs;
		if (OnStoppingCountingTime != null)
		{
			OnStoppingCountingTime();
		}

		if (IsTimerAutoRestart)
		{
			SetTimerState(true);
		}
		else if (!mIsTimerRunning && OnEnterFreeMode != null)
		{
			OnEnterFreeMode();
		}
	}

	private string GetSavedDateKey()
	{
		return "CountDownTimer_" + mTimerName + "_LastSavedDate";
	}

	private string GetSavedRestTimeKey()
	{
		return "CountDownTimer_" + mTimerName + "_LastRestTime";
	}

	private void SaveState()
	{
		if (!mIsStateLoaded)
		{
			return;
		}
		mIsStateLoaded = false;

		// The rest time is the one of the last step, so it is saved with that step's date.
		PlayerPrefs.SetString(GetSavedDateKey(), mPrevDateTime.ToString());
		PlayerPrefs.SetFloat(GetSavedRestTimeKey(), mIsTimerRunning ? (float)mRestTimeSecs : 0f);
	}

	/// <summary>
	/// Reads the saved state back and takes off the time passed since it was saved. Without a
	/// saved running state the timer starts in free mode with a whole cycle.
	/// </summary>
	private void LoadSavedState()
	{
		if (mIsStateLoaded)
		{
			return;
		}
		mIsStateLoaded = true;

		mIsTimerRunning = false;
		mRestTimeSecs = mCycleSecs;
		mPrevDateTime = DateTime.Now;

		string savedDate = PlayerPrefs.GetString(GetSavedDateKey(), string.Empty);
		float savedRestSecs = PlayerPrefs.GetFloat(GetSavedRestTimeKey(), 0f);
		if (savedDate != string.Empty && savedRestSecs > 0)
		{
			mIsTimerRunning = true;
			double passedSecs = mPrevDateTime.Subtract(DateTime.Parse(savedDate)).TotalSeconds;
			if (passedSecs < savedRestSecs)
			{
				mRestTimeSecs = savedRestSecs - passedSecs;
			}
			else
			{
				// The saved cycle ended, and so did every whole cycle after it; the running one
				// has the remainder left.
				double overSecs = passedSecs - savedRestSecs;
				int passedCycles = 1 + (int)(overSecs / mCycleSecs);
				mRestTimeSecs = mCycleSecs - overSecs % mCycleSecs;

				if (OnSavedTimeCyclePassed != null)
				{
					if (!OnSavedTimeCyclePassed(passedCycles))
					{
						mIsTimerRunning = false;
						mRestTimeSecs = mCycleSecs;
					}
				}
				else if (!IsTimerAutoRestart)
				{
					StopTimer(0);
					return;
				}
			}
		}

		RefreshTimeAndUI();
		if (mIsTimerRunning)
		{
			if (OnEnterCountDownMode != null)
			{
				OnEnterCountDownMode();
			}
		}
		else
		{
			if (OnEnterFreeMode != null)
			{
				OnEnterFreeMode();
			}
		}
	}
}
