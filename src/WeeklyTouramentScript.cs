/*
 * Runs a 168-hour (1*7*24) countdown with a one-second step and auto-restart enabled, writing
 * days, hours, minutes and seconds to four labels on each OnCountingTimeDown event.
 */
using UnityEngine;

public class WeeklyTouramentScript:BaseTimerScript<CountDownTimer>
{
	public UILabel DayNumb;
	public UILabel HourNumb;
	public UILabel MinNumb;
	public UILabel SecondNumb;
	
	protected override string GetTimerName()
	{
		return "WeeklyTourament";
	}
	
	protected override float GetHoursForCountingDown()
	{	
		return 1*7*24;
	}
	
	protected override float GetTimeStepSeconds()
	{
		return 1;
	}
	
    protected override void OnMoreInitTimer(CountDownTimer timer)
    {
        timer.IsTimerAutoRestart = true;
        timer.OnCountingTimeDown += delegate {
            DayNumb.text = timer.DAY.ToString();
            HourNumb.text = timer.HOUR.ToString();
            MinNumb.text = timer.MINUTE.ToString();
            SecondNumb.text = TIMER.SECOND.ToString();

            return;
        };

    }
	
	protected override void OnMoreStart()
	{
		// The timer is switched on only after the base Start has started it.
		TIMER.SetTimerState (true);
	}
	
}
