/*
 * Swaps the mission shown in one of three slots using a two-phase tween. The outgoing phase slides
 * the object 80 units right while fading it out; when the fade finishes, the labels for
 * missionIndex are refilled from the refreshed mission list, and the object slides back while
 * fading in. isDisable marks the phase, and each finished fade flips it. Only the alpha tween's
 * callback drives this sequence.
 */
using UnityEngine;

public class ChangeMissionAnimation : MonoBehaviour {
	
		public UILabel tourementPiranhaLabel;
		public UILabel tourementDetailPiranhaLabel;
		public UILabel tourementCoinPiranhaLabel;
		public UILabel tourementStarPiranhaLabel;
		
		public UILabel tourementAvoidSpiderLabel;
		public UILabel tourementDetailAvoidSpiderLabel;
		public UILabel tourementMetersLabel;
		public UILabel tourementDetailMetersLabel;
	
		public UILabel tourementCoinMetersLabel;
		public UILabel tourementStarMetersLabel;
	
		public UILabel tourementCoinAvoidSpiderLabel;
		public UILabel tourementStarAvoidSpiderLabel;
	
		public GameObject piranhaSpriteActive;
		public GameObject mettersSpriteActive;
		public GameObject avoidSpiderSpriteActive;
	
	
	
	
		/// <summary>
		/// Selects both the entry in ActiveMissionNamesAndStatus and the label set to fill: 0 for
		/// piranha, 1 for meters, 2 for avoid spider.
		/// </summary>
		public int missionIndex;
		/// <summary>
		/// Captured only in the outgoing phase, so the return phase goes back to where the object
		/// started; for example, x 100 moves to 180 and back to 100.
		/// </summary>
		private Vector3 currentLocation;
		private bool isDisable = true;
	
		public void StartAnimation()
		{
			// Forces the outgoing phase, so calling this mid-swap recaptures the current, already
			// shifted position as the return point.
			isDisable = true;
			StartPositionAnimation 	();
			StartAlphaAnimation		();
		}
	
		void StartPositionAnimation()
		{
			TweenPosition tweenPos	= gameObject.GetComponent<TweenPosition>();
			tweenPos.eventReceiver 	= gameObject;
			tweenPos.duration		= 0.6f;
			
			if(isDisable)
			{
				currentLocation		= gameObject.transform.localPosition;
				tweenPos.from		= currentLocation;
				tweenPos.to			= new Vector3(currentLocation.x + 80 , currentLocation.y , currentLocation.z);
			}
			else
			{
				tweenPos.from		= gameObject.transform.localPosition;
				tweenPos.to			= currentLocation;
			}
			
			// Back to the start of the new run, as the finished outgoing run left it at its end.
			tweenPos.Reset();
			tweenPos.Play(true);
		}
	
		void StartAlphaAnimation()
		{
			TweenAlpha tweenAlpha 			= gameObject.GetComponent<TweenAlpha>();
			tweenAlpha.eventReceiver 		= gameObject;
			tweenAlpha.callWhenFinished		= "FinishAlphaAnimation";
			tweenAlpha.duration				= 0.6f;
			
			if(isDisable)
			{
				tweenAlpha.from					= 1;
				tweenAlpha.to					= 0;
			}
			else
			{
				// The fade-in rewinds the tween before setting its range, while the fade-out plays
				// without a reset.
				tweenAlpha.Reset				();
				tweenAlpha.from					= 0;
				tweenAlpha.to					= 1;
			}
			
			tweenAlpha.Play(true);
		}
	
		void FinishAlphaAnimation()
		{
			if(isDisable)
			{
				MissionModelCal.INSTANCE.FindOrUpdateActiveMissionNamesAndStatus();
				
				// The list is refreshed first so the labels show current missions, and
				// missionIndex must be a valid index into it. Any index other than 0 to 2 leaves
				// the labels untouched but still plays the return phase.
				MissionInfo tempmissionInfo				= MissionModelCal.INSTANCE.ActiveMissionNamesAndStatus()[missionIndex];
				if(missionIndex == 0)
				{
					tourementPiranhaLabel.text 			= tempmissionInfo.firstLine;
					tourementDetailPiranhaLabel.text 	= tempmissionInfo.secondLine;
					tourementCoinPiranhaLabel.text 		= tempmissionInfo.coins.ToString ();
					tourementStarPiranhaLabel.text 		= tempmissionInfo.xp.ToString ();
					
					piranhaSpriteActive.SetActive(false);
				}
				else if(missionIndex == 1)
				{
					tourementMetersLabel.text			= tempmissionInfo.firstLine;;
					tourementDetailMetersLabel.text 	= tempmissionInfo.secondLine;
					
					tourementCoinMetersLabel.text 		= tempmissionInfo.coins.ToString ();
					tourementStarMetersLabel.text 		= tempmissionInfo.xp.ToString ();
					
					mettersSpriteActive.gameObject.SetActive(false);
				}
				else if(missionIndex == 2)
				{
					tourementAvoidSpiderLabel.text		= tempmissionInfo.firstLine;;
					tourementDetailAvoidSpiderLabel.text= tempmissionInfo.secondLine;
					tourementCoinAvoidSpiderLabel.text 	= tempmissionInfo.coins.ToString ();
					tourementStarAvoidSpiderLabel.text 	= tempmissionInfo.xp.ToString ();
					
					avoidSpiderSpriteActive.gameObject.SetActive(false);
					
				}
				// Setting the flag to false makes both restarted tweens run the return phase, and
				// the next finished fade sets it back to true.
				isDisable = !isDisable;
				StartPositionAnimation 	();
				StartAlphaAnimation		();
				
			}
			else
			{
				
				isDisable = !isDisable;
			}
		}
}
