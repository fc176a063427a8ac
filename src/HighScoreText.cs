/*
 * Fills the new-record title and hint labels in the current language at start, and hiding the
 * object clears GameManager's new-record flag.
 */
using UnityEngine;

public class HighScoreText : MonoBehaviour {

	public UILabel title;
	public UILabel content;
	void Start () {

		// English defaults stay for any language without a case below.
		title.text = "You've made a NEW Record!";
		content.text = "Press the button on the right\nShare the message to your friend";

		switch(Localization.instance.currentLanguage)
		{
		case "English":
			title.text = "You've made a NEW Record!";
			content.text = "Press the button on the right\nShare the message to your friend";
			break;

		case "Chinese":
			title.text = "恭喜获得新纪录";
			content.text = "按下右方分享键\n\n向好友分享这份荣耀吧 !";
			break;

		case "Taiwan":
			title.text = "恭喜獲得新紀錄";
			content.text = "按下右方分享鍵\n\n向好友分享這份榮耀吧 !";
			break;
		}
	}


	public void SetActiveToFalse()
	{
		gameObject.SetActive(false);
		GameManager.isNewRecord = false;
	}
}
