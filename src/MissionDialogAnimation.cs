/*
 * Shows the mission dialog with a given name and tweens its alpha from 0.8 to 1 over 2 s. It then
 * hides the dialog and rewinds the tween for the next call, with GetTweenAlpha setting up the
 * tween once on first use.
 */
using UnityEngine;

public class MissionDialogAnimation : MonoBehaviour {

    public GameObject missionDialog;
    public UILabel missionLabel;

    private TweenAlpha mTweenAlpha;

    private TweenAlpha GetTweenAlpha()
    {
        if (mTweenAlpha == null)
        {
            mTweenAlpha = missionDialog.GetComponent<TweenAlpha>();
            mTweenAlpha.eventReceiver = gameObject;
            mTweenAlpha.callWhenFinished = "FinishAlphaAnimation";
            mTweenAlpha.duration = 2.0f;
            mTweenAlpha.from = 0.8f;
            mTweenAlpha.to = 1.0f;
        }
        return mTweenAlpha;
    }
	
	void FinishAlphaAnimation()
	{
		missionDialog.SetActive(false);
		GetTweenAlpha().Reset();

	}
	
	public void ShowCompletedMissionDialog(string missionName)
	{
		missionLabel.text = missionName;		
		missionDialog.SetActive(true);
		
		GetTweenAlpha().Play(true);
	}
}
