/*
 * Keeps the status bar's coin, diamond, heart and level widgets in step with PlayerInfo, and runs
 * the heart refill timer through the BaseTimerScriptV2 hooks. A heart is added each time a
 * 0.2-hour countdown ends while hearts are below 5, and saved time cycles are turned into hearts
 * at once. Each redraw is registered as a PlayerInfo UI action, so a change made anywhere redraws
 * the bar. On pause it works out the seconds until hearts are full; on destroy it also adds the
 * free-gift time left, and it passes these to Android code for scheduling.
 */
using Prime31;
using System;
using UnityEngine;

public class StatusBarScript : BaseTimerScriptV2 {

	public UILabel StatusBarCoinLabel;
	public UILabel StatusBarDiamondLabel;
	public UILabel StatusBarHeartTimerLabel;
	public GameObject heartView;

	public UISlider StatusBarStarProgressBar;
	public UILabel StatusBarStarLabel;
	public UILabel StatusBarProgressLabel;
	public UISprite StatusBarUnlimitedHeartSprite;
	
	protected override string GetTimerName() {
		return "HeartIncreaser";
	}

	/// <summary>
	/// 0.2 hours is 720 seconds per heart.
	/// </summary>
	protected override float GetHoursForCountingDown() {
		return 0.2f;
	}

	protected override float GetTimeStepSeconds() {
		return 1.0f;		// updatingEverySecond
	}

	protected override void OnMoreInitTimer(CountDownTimer timer) {
		timer.OnSavedTimeCyclePassed += this.OnSavedTimeCyclePassed;

		timer.OnCountingTimeDown += delegate {
			// Shows the remaining time as MM:SS, e.g. 7 minutes 5 seconds becomes 07:05.
			this.StatusBarHeartTimerLabel.text = string.Format("{0:00}:{1:00}", timer.MINUTE, timer.SECOND);
		};

		timer.OnStoppingCountingTime += delegate {
			int currentHeartAmount = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
			// One heart per finished countdown, and none once there are 5.
			if (currentHeartAmount < 5) {
				PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.HEART, 1);
			}
		};

		// Shared by both timer mode events and the HEART UI action, so any heart change restarts
		// or stops the timer and redraws the hearts.
		Action uiHeartNeedToUpdate = delegate {
			this.UpdateTimerState(timer);
			this.UpdateHeartMode();
		};

		timer.OnEnterCountDownMode += uiHeartNeedToUpdate;
		timer.OnEnterFreeMode += uiHeartNeedToUpdate;

		// add UIAction for updating heart when it changes
		PlayerInfo.INSTANCE.SetUIAction(PlayerInfo.InfoType.HEART, uiHeartNeedToUpdate);
	}

	/**
	 * Return false if we should stop counting time
	 */
	private bool OnSavedTimeCyclePassed(int timeCycles) {
		if (timeCycles <= 0) {
			return false;	// no time for heart increasing
		}

		// One heart per cycle, capped at 5: 2 hearts and 4 cycles give min(6, 5) = 5.
		int currentHearts = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
		int shouldHaveHearts = Mathf.Min(currentHearts + timeCycles, 5);
		PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.HEART, shouldHaveHearts);
		return true;
	}

	protected override void OnMoreStart() {
		Action updateCoinUI = delegate {
			int curCoin = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.COIN);
			if (curCoin > 1000000) {	// Max coin value allow to show on UI
				this.StatusBarCoinLabel.text = "1000000";
			} else {
				this.StatusBarCoinLabel.text = curCoin.ToString();
			}
		};
		PlayerInfo.INSTANCE.SetUIAction(PlayerInfo.InfoType.COIN, updateCoinUI);

		Action updateDiamondUI = delegate {
			int curDiamond = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.DIAMOND);
			if (curDiamond > 9999) {	// Max diamond value allow to show on UI
				this.StatusBarDiamondLabel.text = "9999";
			} else {
				this.StatusBarDiamondLabel.text = curDiamond.ToString();
			}
		};
		PlayerInfo.INSTANCE.SetUIAction(PlayerInfo.InfoType.DIAMOND, updateDiamondUI);

		// Level and experience changes share one redraw, since the label and bar show both.
		PlayerInfo.INSTANCE.SetUIAction(PlayerInfo.InfoType.LEVEL, new Action(this.UpdateLevelUI));
		PlayerInfo.INSTANCE.SetUILevelExpAction(new Action(this.UpdateLevelUI));

		// refresh status bar to update UI
		PlayerInfo.INSTANCE.RefreshStatusBar();
	}
	
	private bool UpdateTimerState(CountDownTimer timer) {
		int currentHearts = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
		
		// Below 5 hearts the timer runs; at 5 or more it stops and resets, so the next lost heart
		// starts a full countdown.
		if (currentHearts < 5) {
			timer.SetTimerState(true);
			return true;
		}
		
		timer.SetTimerState(false);
		timer.ResetTimer();		// when heart is full we reset countdown-time to it default value
		return false;
	}

	private void UpdateHeartMode() {
		int currentHearts = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
		
		if (PlayerInfo.INSTANCE.IsUnlimitedHeartMode()) {
			// unlimited mode is selected
			foreach (Transform childTransform in this.heartView.transform) {
				childTransform.gameObject.SetActive(true);
			}
			
			this.StatusBarHeartTimerLabel.gameObject.SetActive(false);
			this.StatusBarUnlimitedHeartSprite.gameObject.SetActive(true);
		}
		else {
			// normal mode
			this.StatusBarHeartTimerLabel.gameObject.SetActive(true);
			this.StatusBarUnlimitedHeartSprite.gameObject.SetActive(false);
			
			if (currentHearts >= 5) {
				// heart is full	
				foreach (Transform childTransform in this.heartView.transform) {
					childTransform.gameObject.SetActive(true);
				}
				if(currentHearts > 5)
				{
					// Hearts above the cap show as a count, e.g. 7 hearts give "+2".
					this.StatusBarHeartTimerLabel.text = "+" + (currentHearts - 5).ToString();
				}
				else
				{
					this.StatusBarHeartTimerLabel.text = "Max";
				}
			}
			else {
				// show applicable childs
				foreach (Transform childTransform in this.heartView.transform) {
					// Heart slots are single-character names compared as numbers: with 3 hearts,
					// slots 1 to 3 show and 4 and 5 hide; a single non-digit name would make
					// Convert throw.
					if (childTransform.gameObject.name.Length == 1) {
						// Since we find through all child, sometime it will falsely select those coin and etc ...
						if (Convert.ToInt32(childTransform.gameObject.name) <= currentHearts) {
							childTransform.gameObject.SetActive(true);
						} else {
							childTransform.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	private void UpdateLevelUI() {
		
		this.StatusBarStarLabel.text = 
			PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.LEVEL).ToString();

		this.StatusBarProgressLabel.text = 
			LevelExpCalculator.INSTANCE.CurrentExperiencePercentageInteger().ToString() + "%";

		// The cast before dividing keeps the fraction, so 45 becomes 0.45, not 0.
		this.StatusBarStarProgressBar.sliderValue = 
			(float)LevelExpCalculator.INSTANCE.CurrentExperiencePercentageInteger() / 100;
	}

	public override void OnApplicationPause(bool pauseStatus) {
		base.OnApplicationPause(pauseStatus);
		
		if (pauseStatus) {	// the app is paused
			// Only on pausing; resuming schedules nothing here.
			int heartTimeSecs = this.GetRestTimeSecsForFullHeartEvent();
			this.ScheduleHeartFullEvent(heartTimeSecs);
		}
	}

	private int GetRestTimeSecsForFullHeartEvent() {
		int currentHearts = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
		if (currentHearts < 5) {
			int heartsToFull = 5 - currentHearts;		// number of hearts to full
			if (this.TIMER.GetTimerState()) {
				// Timer running: the current countdown's remaining seconds plus a full 720 s for
				// each other missing heart, e.g. 2 hearts with 300 s left give 2 × 720 + 300 =
				// 1740; stopped: 3 × 720 = 2160.
				return (int) ((heartsToFull - 1) * this.GetHoursForCountingDown() * 3600) + this.TIMER.GetRestTimeSecs();
			} else {
				return (int) (heartsToFull * this.GetHoursForCountingDown() * 3600);
			}
		} else {
			return 0;		// heart is full, no need to schedule this event
		}
	}

	private void ScheduleHeartFullEvent(int heartTimeSecs) {
		// Zero means the hearts are full, so no Android call is made.
		if (heartTimeSecs > 0) {
			GAndroidMethodCaller.InvokeJavaCodeInCurrActivity(delegate(AndroidJavaObject androidObject) {
				androidObject.Call("scheduleHeartFullEvent", heartTimeSecs);
			});
		}
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		
		// Dealing with heart remaning time (if want ... = if heart is not full)
		int heartTimeSecs = this.GetRestTimeSecsForFullHeartEvent();
		
		// Dealing with secs for free gift
		int freeGiftTimeSecs = 0;
		string sLastSavedDateForCDTFreeGift = PlayerPrefs.GetString("CountDownTimer_FreeGift_LastSavedDate", string.Empty);
		float fLastRestTimeForCDTFreeGift = PlayerPrefs.GetFloat("CountDownTimer_FreeGift_LastRestTime", 0.0f);
		// Free-gift time is rebuilt from a saved date and the rest time stored with it; a missing
		// key or a zero rest time leaves it at 0.
		if (sLastSavedDateForCDTFreeGift != string.Empty && fLastRestTimeForCDTFreeGift != 0.0f) {
			DateTime oldSavedDate = DateTime.Parse(sLastSavedDateForCDTFreeGift);
			float floatTotalSecs = (float) DateTime.Now.Subtract(oldSavedDate).TotalSeconds;
			if (fLastRestTimeForCDTFreeGift > floatTotalSecs) {
				// E.g. 600 s stored and 250 s elapsed leave 350; a result that truncates to 0 is
				// raised to 1 so the > 0 test below still schedules it.
				freeGiftTimeSecs = (int) (fLastRestTimeForCDTFreeGift - floatTotalSecs);
				if (freeGiftTimeSecs == 0) {
					freeGiftTimeSecs = 1;
				}
			} else {
				// Already expired: schedule at 1 s and delete the saved pair so a later run does
				// not count it again.
				freeGiftTimeSecs = 1;
				PlayerPrefs.DeleteKey("CountDownTimer_FreeGift_LastSavedDate");
				PlayerPrefs.DeleteKey("CountDownTimer_FreeGift_LastRestTime");
			}
		}
		
		// One call carries both values; either may be 0 when only the other is pending.
		if (heartTimeSecs > 0 || freeGiftTimeSecs > 0) {
			GAndroidMethodCaller.InvokeJavaCodeInCurrActivity(delegate(AndroidJavaObject androidObject) {
				androidObject.Call("scheduleAllEvents", heartTimeSecs, freeGiftTimeSecs);
			});
		}
	}

}
