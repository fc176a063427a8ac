/*
 * Owns one countdown timer of type T and forwards Unity lifecycle, pause and quit messages to it.
 * TIMER builds the timer lazily on first access, so whichever message arrives first creates it; in
 * Unity that is usually OnEnable, which runs before Start. Subclass hooks supply the timer's
 * settings, then OnMoreInitTimer adds extra setup after ConstructBaseInfo.
 */
using UnityEngine;

public abstract class BaseTimerScript<T>:MonoBehaviour where T:CountDownTimer,new()
{
    private T mTimer;
	
	protected abstract string GetTimerName();
	protected abstract float GetHoursForCountingDown();
	protected abstract float GetTimeStepSeconds();
    protected abstract void OnMoreInitTimer(CountDownTimer timer);
	protected abstract void OnMoreStart();
	
	public T TIMER
	{
		get{
            if(mTimer == null){
                mTimer = new T();
                mTimer.ConstructBaseInfo(GetTimerName(),GetHoursForCountingDown(),GetTimeStepSeconds());	
                OnMoreInitTimer(mTimer);
            }
			return mTimer;
		}
	}

	void Start ()
	{	
		TIMER.Start ();
		// OnMoreStart runs only after the timer's own Start.
		OnMoreStart ();
	}

	protected void OnEnable ()
	{
		TIMER.OnEnable ();	
	}
			
	void LateUpdate ()
	{
		TIMER.LateUpdate ();
	}
	
	protected void OnDisable ()
	{
		TIMER.OnDisable ();
	}

	public virtual void OnApplicationPause(bool pauseStatus)
	{
        TIMER.OnApplicationPause(pauseStatus);
	}

	protected virtual void OnDestroy ()
	{
		TIMER.OnDestroy ();
	}
	
	protected virtual void OnApplicationQuit ()
	{
		TIMER.OnApplicationQuit ();	
	}
}
