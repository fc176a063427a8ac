/*
 * Popup whose buttons open leaderboards or achievements, or sign out and close the popup.
 */
using UnityEngine;

public class PopupGameCenterScript : GPopupScript
{
	void OnBtnLeaderBoardClicked()
	{

		PlayGameServices.showLeaderboards();
	}
	
	
	void OnBtnAchievementClicked()
	{

		PlayGameServices.showAchievements();
	}
	
	void OnBtnLogoutClicked()
	{

		PlayGameServices.signOut();
		this.Dismiss();

	}
}
