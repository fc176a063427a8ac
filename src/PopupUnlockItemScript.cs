/*
 * Unlock and buy popup for shop items. Callers open it with ShowFirstPopupUnlock, which stores
 * optional buy, show and dismiss callbacks. Show runs the show callback before the base show; the
 * buy button runs the buy callback and then dismisses; Dismiss runs the dismiss callback before
 * the base dismiss. SwitchPopupBuyItemMode keeps one content object active per tab.
 * unlockCandyItem buys a locked candy with diamonds, using a name and price read from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PopupUnlockItemScript : GPopupScript
{
		private static PopupUnlockItemScript mPopupUnlockItemScript;
		public static PopupUnlockItemScript MPopupUnlockItemScript {
				get {
						if (mPopupUnlockItemScript == null) {
								// Found once by searching the scene and then cached; it stays null
								// if no such popup exists.
								mPopupUnlockItemScript = FindObjectOfType (typeof(PopupUnlockItemScript)) as PopupUnlockItemScript;
						}

						return mPopupUnlockItemScript;
				}
		}
		public GameObject ArrowObject;
		public GameObject CandyUnlockGUI;
		public GameObject CandyUnlockedBtn;
		public GameObject CountinueBtnTest;
		public GameObject CancelBtnTest;
		public UISprite PlaceImage;
		public UISprite MoneySpriteType;
		public UILabel BuyLabel;
		public UILabel PriceLabel;
		public GameObject mBuyContainer;
		public GameObject BuyMoneyType;
		public GameObject BarObj;
		public UILabel CandyTitleLabel;
		public UILabel CandyUnlockTitle;
		public UILabel ChameleonTitleLabel;
		public UILabel CandyDescriptionLabel;
		public UILabel ChameleonDescriptionLabel;
		private GameObject mCurrPopupBuyItemMode;
		public List<UnlockItem> listUnlockType = new List<UnlockItem> ();
		public List<string> MyGotCandyName = new List<string> ();

		void OnBtnBuyClicked ()
		{
				AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.buttonAudio_pop1_2);
				if (mBuyCallback != null) {
						mBuyCallback ();
				}

				// The base dismiss sound is turned off only for this call, coming right after the
				// click sound above.
				mTurnOnDismissedSoundOfBase = false;
				Dismiss ();
				mTurnOnDismissedSoundOfBase = true;
		}

		public void SwitchPopupBuyItemMode (GameObject popupBuyItemMode)
		{
				// A null mode, or the mode already shown, is ignored; otherwise the previous mode
				// is hidden before the new one is shown.
				if (popupBuyItemMode != null && mCurrPopupBuyItemMode != popupBuyItemMode) {
						if (mCurrPopupBuyItemMode != null) {
								mCurrPopupBuyItemMode.SetActive (false);
						}

						mCurrPopupBuyItemMode = popupBuyItemMode;
						popupBuyItemMode.SetActive (true);
				}
		}

		public override void Show ()
		{
				if (mShowCallback != null) {
						mShowCallback ();
				}

				base.Show ();
		}
		private Action mBuyCallback;
		private Action mShowCallback;
		private Action mDismissCallback;
		public string checkCandyName;
		int CandyPrice;

		public void ShowFirstPopupUnlock (Action buyCallback)
		{
				ShowFirstPopupUnlock (buyCallback, null, null);
		}

		public void ShowFirstPopupUnlock (Action showCallback, Action dismissCallback)
		{
				mShowCallback = showCallback;
				mDismissCallback = dismissCallback;
				this.Show ();
		}

		public void ShowFirstPopupUnlock (Action buyCallback, Action showCallback, Action dismissCallback)
		{
				Action actionCallback;

				if (buyCallback != null) {
						mBuyCallback = buyCallback;

						// On dismiss, the buy callback is cleared before the caller's dismiss
						// callback runs, so a later popup opened without one cannot fire it.
						actionCallback = () => {
								mBuyCallback = null;

								if (dismissCallback != null) {
										dismissCallback ();

								}
						};
				} else {
						// Without a buy callback, mBuyCallback keeps its current value and
						// dismissing runs only the given callback.
						actionCallback = dismissCallback;
				}

				ShowFirstPopupUnlock (showCallback, actionCallback);
		}





		public override void Dismiss ()
		{
				if (mDismissCallback != null) {
						mDismissCallback ();
				}
				
				base.Dismiss ();
				// Hides the unlocked-candy button on the scene's popup, found through the static
				// lookup.
				if (PopupUnlockItemScript.MPopupUnlockItemScript) {
						PopupUnlockItemScript.MPopupUnlockItemScript.CandyUnlockedBtn.gameObject.SetActive (false);

				}
		}

		public void ShowIabPopup (PlayerInfo.InfoType currencyType)
		{
				// Any currency other than COIN opens the diamond dialog.
				if (currencyType == PlayerInfo.InfoType.COIN) {
						UniversalBarManager.INSTANCE.ShowDialogViewWithName (true, "CoinDialogView");
				} else {
						UniversalBarManager.INSTANCE.ShowDialogViewWithName (true, "DiamondDialogView");
				}
		}


		void unlockCandyItem ()
		{
				AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.buttonAudio_pop1_2);
				// Both values come from PlayerPrefs; a missing price key reads as 0.
				checkCandyName = PlayerPrefs.GetString ("CandyNameGot");
				print ("the candy I unlock is" + checkCandyName);
				CandyPrice = PlayerPrefs.GetInt ("CnadyPriceCheck");
				foreach (CandyItemSavedData candySavedData in GamePlayConfigs.INSTANCE.CandyItemSavedDatas) {

						// Matches a candy in UNLOCK state whose normal sprite equals the saved
						// name, except "prima-shop-item-candy-5".
						if (candySavedData.State == "UNLOCK" && candySavedData.SprName.NormalSpriteName != "prima-shop-item-candy-5" && checkCandyName == candySavedData.SprName.NormalSpriteName) {

								// With enough diamonds, the price is deducted, an UnlockDialogView
								// entry is queued, the record is set to BUY and "TouramentScene"
								// is loaded. Otherwise the popup is dismissed, the shortfall is
								// reported and the method stops.
								if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.DIAMOND) >= CandyPrice) {
										PlayerInfo.INSTANCE.DecInfo (PlayerInfo.InfoType.DIAMOND, CandyPrice, true);
										UnlockItem unlockItem = new UnlockItem ();
										mScript.Instance.BuyCandys (checkCandyName);
										unlockItem.unlockType = UnlockType.CANDY;
										unlockItem.dialogName = "UnlockDialogView";
										unlockItem.spriteName = candySavedData.SprName.NormalSpriteName;
										listUnlockType.Add (unlockItem);
										candySavedData.State = "BUY";
										Application.LoadLevel ("TouramentScene");
										mScript.Instance.isRefreshCandyShop = true;
								} else {
										Dismiss ();
										CandyItemScript.MCandyItemScript.Notenough ();
										return;

								}
						}
				}
				// Also reached after a successful purchase or when no candy matches; a failed
				// purchase has dismissed already and returned.
				Dismiss ();
		}


}
