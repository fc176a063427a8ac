/*
 * Social screen mode. Entering shows it, hides the tab container and the candy tab arrow, swaps
 * the tab footer for the social footer and raises OnEnterSocialEvent. Leaving reverses this, hides
 * the loading-friends text and raises OnLeaveSocialEvent.
 */
using UnityEngine;
using System;

public class SocialContainerScript : ControllerScript
{
		public event Action OnEnterSocialEvent;
		public event Action OnLeaveSocialEvent;

		public GameObject SocialFooter;
		public GameObject TabFooter;
		public GameObject CandyTabArrow;
		public GameObject LoadingFriendText;
	
		protected override void OnBtnBackClicked ()
		{
				// Back leaves the shop for the MainMenu scene.
				Application.LoadLevel ("MainMenu");

		}
		
		protected override void OnBtnPlayClicked ()
		{
				var globalInfoHolderScript = GetGlobalInfoHolderScript ();
				// Play returns to the tab stored as SavedTabObject by the last tab entered.
				globalInfoHolderScript.SwitchToMode (globalInfoHolderScript.SavedTabObject);
		}
		
		public override void OnEnterMode ()
		{
				base.OnEnterMode ();

				MakeVisible (true);
				CandyTabArrow.SetActive (false);
				this.GetGlobalInfoHolderScript ().TabContainer.SetActive (false);
				EnableSocialFooter (true);

				if (OnEnterSocialEvent != null) {
						OnEnterSocialEvent ();
				}
		}
		
		protected override void OnMoreLeaveMode ()
		{
				MakeVisible (false);
				this.GetGlobalInfoHolderScript ().TabContainer.SetActive (true);
				EnableSocialFooter (false);
				LoadingFriendText.SetActive (false);
				if (OnLeaveSocialEvent != null) {
						OnLeaveSocialEvent ();
				}
		}
	
		private void EnableSocialFooter (bool isSocialFooterEnabled)
		{
				SocialFooter.SetActive (isSocialFooterEnabled);
				TabFooter.SetActive (!isSocialFooterEnabled);
		}
}
