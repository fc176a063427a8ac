/*
 * Base for shop tabs. Clicking a tab asks the global info holder to switch to it. Entering a tab
 * highlights it, shows its item list, swaps the unlock popup's content and records the tab as the
 * one to return to. Leaving undoes the highlight and the list. The shared play button spends a
 * heart through a flying animation before loading the game scene, and the back button goes to the
 * social container.
 */
using UnityEngine;
using System;

public abstract class BaseTabScript : ControllerScript
{
		public GameObject mPopupMode;
	
		void OnClick ()
		{
				AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.buttonAudio_pop1_2);
				this.GetGlobalInfoHolderScript ().SwitchToMode (this.gameObject);
		}
		
		public override void OnEnterMode ()
		{
		 
				base.OnEnterMode ();

				this.HighlightTab (true);
		 
				Items.SetActive (true);
		 
				GetPopupUnlockItemScript ().SwitchPopupBuyItemMode (mPopupMode);
		 
				this.GetGlobalInfoHolderScript ().SavedTabObject = this.gameObject;
				FlurryAgent.Instance.logEvent ("Shop");
		}
		
		protected override void OnMoreLeaveMode ()
		{
		 
				this.HighlightTab (false);
		 
				this.Items.SetActive (false);
		}
		
		protected override void OnBtnBackClicked ()
		{
				var globalInfoHolderScript = GetGlobalInfoHolderScript ();
				globalInfoHolderScript.SwitchToMode (globalInfoHolderScript.SocialContainer);
		}
		
		protected void HighlightTab (bool isTabHighlight)
		{
				// Depth 2 draws the tab sprite above tabs left at 0.
				int depth = (isTabHighlight ? 2 : 0);
		
				this.GetComponentInChildren<UISprite> ().depth = depth;
		}
		
		protected PopupUnlockItemScript GetPopupUnlockItemScript ()
		{
				return GetGlobalInfoHolderScript ().PopupUnlock.GetComponent<PopupUnlockItemScript> ();
		}
		
		protected override void OnBtnPlayClicked ()
		{
				// A stored INFINITEHEART key allows play with zero hearts; in that case the count
				// is set to 5 before the one-heart flying effect runs.
				if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.HEART) > 0 || PlayerPrefs.HasKey ("INFINITEHEART")) {

						if (PlayerPrefs.HasKey ("INFINITEHEART")) {
								PlayerInfo.INSTANCE.SetInfo (PlayerInfo.InfoType.HEART, 5, true);
						}

						// If a saved item list is empty, it is rebuilt from its root script before
						// the game scene loads.
						if (GamePlayConfigs.INSTANCE.ChameleonSavedDatas.Count == 0) {
								var chameleonRootScript = GetGlobalInfoHolderScript ().ChameleonRootObject.GetComponent<ChameleonRootScript> ();
								chameleonRootScript.ReloadChameleonItemsSavedData ();
						}

						if (GamePlayConfigs.INSTANCE.PlaceItemSavedDatas.Count == 0) {
								var placeRootScript = GetGlobalInfoHolderScript ().PlaceRootObject.GetComponent<PlaceRootScript> ();
								placeRootScript.ReloadPlaceItemsSavedData ();
						}

						// Disabling the button's collider blocks further taps during the
						// animation; the scene loads only in the callback that runs after it.
						GetGlobalInfoHolderScript ().BtnPlay.collider.enabled = false;
						Action action = () => {
								ChangeBtnPlayText ("Loading...");
								mScript.Instance.countNormal (true);
								Application.LoadLevel ("MainGame");
						};

						UniversalBarManager.INSTANCE.MakeFlyingEffectAndChangeInfo (FlyingAnimationType.HEART,
						FlyingDirection.BACKWARD, 1, GetGlobalInfoHolderScript ().BtnPlay.transform.position,
						action);
				} else {
						UniversalBarManager.INSTANCE.ShowDialogViewWithName (true, "HeartDialogView");
				}
		}

		private void ChangeBtnPlayText (string message)
		{
				GetGlobalInfoHolderScript ().BtnPlayLabel.text = Localization.Localize (message);
				GetGlobalInfoHolderScript ().BtnPlayLabel.GetComponent<UILocalize> ().key = message;
		}
}
