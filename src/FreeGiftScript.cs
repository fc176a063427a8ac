/*
 * Free gift button driven by a six-hour countdown timer named "FreeGift" that ticks each second.
 * Timer events switch between two views: the available view, with both buttons enabled and a
 * rolled gift shown, and the countdown view with a remaining-time label. Collecting plays a sound,
 * switches to the countdown, starts it again through SetTimerState, reports the bonus and animates
 * the reward into the coin or diamond counter. When the app pauses with time remaining, an Android
 * call schedules a gift-ready event.
 */
using UnityEngine;
using System;

public class FreeGiftScript : BaseTimerScript<CountDownTimer>
{
		public GameObject GlobalInfoHolderObj;
		public GameObject AvailabelMode;
		public GameObject CountDownMode;
		public UILabel TimeLabel;
		public UIImageButton BtnFreeGiftImage;
		public UIImageButton BtnCollectGift;
		public UILabel GiftAmount;
		public UISprite GiftCurrencyType;

		PlayerInfo.InfoType mRandomGiftType;
		int mRandomGiftAmount;
	
		protected override string GetTimerName ()
		{
				return "FreeGift";
		}

		protected override float GetHoursForCountingDown ()
		{
				return 6;
		}

		protected override float GetTimeStepSeconds ()
		{
				return 1;
		}

		protected override void OnMoreInitTimer (CountDownTimer timer)
		{
				timer.OnEnterFreeMode += () => {
						EnableCountDownGUI (false);
				};

				timer.OnEnterCountDownMode += () => {
						EnableCountDownGUI (true);
				};

				timer.OnCountingTimeDown += () => {
						// Shown as, for example, "5h 3m 20s".
						TimeLabel.text =
								timer.HOUR + "h " + timer.MINUTE + "m " + timer.SECOND + "s";
				};

				// A finished countdown rolls a new gift, so the available view shows fresh
				// contents.
				timer.OnStoppingCountingTime += () => {
						EnableCountDownGUI (false);

						//generate system and random the free gift.
						GenRandomGift ();
				};
		}

		/// <summary>
		/// Rolls once at start so the available view has a gift before any countdown ends.
		/// </summary>
		protected override void OnMoreStart ()
		{
				GenRandomGift ();
		}

		private void EnableCountDownGUI (bool isCountDownModeEnabled)
		{
				BtnFreeGiftImage.isEnabled = !isCountDownModeEnabled;
				BtnCollectGift.isEnabled = !isCountDownModeEnabled;
		
				AvailabelMode.SetActive (!isCountDownModeEnabled);
				CountDownMode.SetActive (isCountDownModeEnabled);
		}

		private void OnReceiveFreeGifts ()
		{
				AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.hitCandyAudio_candy_success);
				EnableCountDownGUI (true);
				base.TIMER.SetTimerState (true);

				var globalInfoHolderScript = GlobalInfoHolderObj.GetComponent<GlobalInfoHolderScript> ();

				// Any gift type other than COIN animates as diamonds.
				FlyingAnimationType flyingAnimationType = mRandomGiftType == PlayerInfo.InfoType.COIN
						? FlyingAnimationType.COIN : FlyingAnimationType.DIAMOND;
						mScript.Instance.systemBonus(mRandomGiftAmount,mRandomGiftType.ToString());
				globalInfoHolderScript.MakeFlyingEffectAndChangeInfoForItemOfListView (
						flyingAnimationType, FlyingDirection.FORWARD,
						mRandomGiftAmount, BtnCollectGift.gameObject, null);
		}

		private int UpdateAvailableModeGUI (string currencySpriteName, int giftAmount)
		{
				GiftCurrencyType.spriteName = currencySpriteName;

				GiftAmount.text = giftAmount.ToString ();

				return giftAmount;
		}

	
		void GenRandomGift ()
		{
				// The range includes both ends, so the bands are about 5% for 5 diamonds, 10% for
				// 2, 40% for 1 and 45% for 100 coins. A roll of 12.3 fails the first test and
				// passes the second, giving 2 diamonds.
				var roll = UnityEngine.Random.Range (0f, 100f);
		
				if (roll <= 5) {
						mRandomGiftAmount = 5;
						mRandomGiftType = PlayerInfo.InfoType.DIAMOND;
						UpdateAvailableModeGUI ("prima-shop-price-diamond",
				                        mRandomGiftAmount);
					
				} else if (roll <= 15) {
						mRandomGiftAmount = 2;
						mRandomGiftType = PlayerInfo.InfoType.DIAMOND;
						UpdateAvailableModeGUI ("prima-shop-price-diamond",
				                        mRandomGiftAmount);
				} else if (roll <= 55) {
						mRandomGiftAmount = 1;
						mRandomGiftType = PlayerInfo.InfoType.DIAMOND;
						UpdateAvailableModeGUI ("prima-shop-price-diamond",
				                        mRandomGiftAmount);
				} else {
						mRandomGiftAmount = 100;
						mRandomGiftType = PlayerInfo.InfoType.COIN;
						UpdateAvailableModeGUI ("prima-shop-price-coin",
				                        mRandomGiftAmount);
				}
		}




		public override void OnApplicationPause (bool pauseStatus)
		{
				base.OnApplicationPause (pauseStatus);

				if (pauseStatus) {
						// GetRestTimeSecs gives the seconds left; zero or less schedules nothing.
						ScheduleFreeGiftReadyEvent (TIMER.GetRestTimeSecs ());
				}
		}

		private void ScheduleFreeGiftReadyEvent (int freeGiftTimeSecs)
		{
				if (freeGiftTimeSecs > 0) {
						GAndroidMethodCaller.InvokeJavaCodeInCurrActivity ((androidObject) => {
								androidObject.Call (
										"scheduleFreeGiftReadyEvent", freeGiftTimeSecs);
						});
				}
		}
}
