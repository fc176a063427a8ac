/*
 * Special offers tab with a purchasing mode that, while the tab is focused, shows a purchasing
 * title and hides the item list. The mode survives leaving the tab and is applied again on
 * re-entry.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpecialTabScript : BaseTabScript
{
		public UILabel mPurchasingTitle;

		private bool mIsPurchasing;
		private bool mIsSpecialTabFocused;

		public override void OnEnterMode ()
		{
				base.OnEnterMode ();
				mIsSpecialTabFocused = true;

				// Applied again after the base step, which has just reactivated Items.
				if (mIsPurchasing) {
						EnablePurchasingMode (true);
				}
		}

		protected override void OnMoreLeaveMode ()
		{
				base.OnMoreLeaveMode ();

				if (mIsPurchasing) {
						this.EnablePurchasingGUI (false);
				}

				mIsSpecialTabFocused = false;				
		}

		private void EnablePurchasingGUI (bool isPurchasingGUIEnabled)
		{
				mPurchasingTitle.gameObject.SetActive (isPurchasingGUIEnabled);
		}

		private void EnablePurchasingMode (bool isPurchasingModeEnabled)
		{
				mIsPurchasing = isPurchasingModeEnabled;
		
				// Both GUI changes need focus, so leaving purchasing mode while unfocused keeps
				// Items hidden until the base step of the next entry.
				EnablePurchasingGUI (isPurchasingModeEnabled 
						&& mIsSpecialTabFocused);
		
				Items.SetActive (!isPurchasingModeEnabled 
						&& mIsSpecialTabFocused);
		}

		public void PerformIAPTransaction (string name, Action successCallback, Action errorCallback)
		{
				// When a callback is given, its wrapper runs it and then leaves purchasing mode; a
				// null callback is replaced by just leaving the mode.
				Action kitchenburstAction = () => {
						EnablePurchasingMode (false);
				};
		
				Action successKitchenAction = successCallback != null ? () => {
						successCallback ();
						EnablePurchasingMode (false);
				}
	: kitchenburstAction;
		
				Action errorKitchenAction = errorCallback != null ? () => {
						errorCallback ();
						EnablePurchasingMode (false);
				}
	: kitchenburstAction;

				if (name.Equals ("No Ads")) {
				} else if (name.Equals ("Unlimited")) {
				}
		}

		private IEnumerator CreatePendingTime (float seconds, Action successCallback, Action errorCallback)
		{
				yield return new WaitForSeconds(seconds);
				successCallback ();
				
		}
}
