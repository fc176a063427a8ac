/*
 * Starts a time-attack stage when a stage button is clicked, provided the player has a heart and
 * enough total stars. Stars come from the PlayerPrefs keys starForStage1 to starForStage7, and the
 * required total depends on the button's GameObject name. The launch plays as a chain of tweens:
 * the last heart flies to a target, then grows and fades, and only the final callback spends the
 * heart and re-enables clicks.
 */
using UnityEngine;
using System;

public class StageItemScript : MonoBehaviour {
	protected GameObject currentObject;
	/// <summary>
	/// False from a successful click until FinishScaleAndFade, so repeated clicks cannot start a
	/// second launch.
	/// </summary>
	protected bool isFinishAnimation = true;
	protected Vector3 localLocation = Vector3.zero;
	/// <summary>
	/// Static, so the chosen stage stays readable after this object is gone.
	/// </summary>
	public static int stageLevel = 0;
	void OnClick()
	{
		if(isFinishAnimation) 
		{
			int iHeartLeft = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
			if(iHeartLeft > 0)
			{
				int sumStars = 0;
				// Missing keys read as 0 stars, and each stage's value is floored, so 2.7 counts
				// as 2; GameStateModel is only a temporary holder here.
				for(int i = 1; i < 8; ++i)
				{
					GameStateModel model = new GameStateModel();
					model.stageLevel = i;
					model.starForStage = PlayerPrefs.GetFloat("starForStage" + i.ToString());
					sumStars += Mathf.FloorToInt(model.starForStage);
				}
				int starToUnlock = 0;
				// Threshold by button name, e.g. 3+2+2 = 7 stars opens "4"; a name outside 1 to 7
				// keeps 0 and passes, and Convert.ToInt32 below then throws FormatException if the
				// name is not numeric.
				switch(gameObject.name)
				{
					case "1":
						starToUnlock = 0;
						break;
					case "2":
						starToUnlock = 2;
						break;
					case "3":
						starToUnlock = 4;
						break;
					case "4":
						starToUnlock = 7;
						break;
					case "5":
						starToUnlock = 10;
						break;
					case "6":
						starToUnlock = 14;
						break;
					case "7":
						starToUnlock = 17;
						break;	
				}
				Debug.Log("totalStars: " + sumStars.ToString() + " starToUnlockStage: " + starToUnlock.ToString());
				if(sumStars >= starToUnlock)
				{
					GameObject targetObject = UniversalBarManager.INSTANCE.GetLastHeartObject();
					GameManager.modeGame = GameManager.GAME_MODE_TIME_ATTACK;
					stageLevel = Convert.ToInt32(gameObject.name);
					isFinishAnimation = false;
					StartMoveAnimation(targetObject);
				}

			}
			else
			{
				// No hearts left: the heart dialog opens instead of a stage.
				UniversalBarManager.INSTANCE.ShowDialogViewWithName(true, "HeartDialogView");
			}
		}
	}
	
	protected void StartMoveAnimation(GameObject targetObject)
	{
		// The start position is kept so FinishScaleAndFade can put the heart icon back.
		localLocation = targetObject.transform.localPosition;
		currentObject = targetObject;
		
		TweenPosition tp = targetObject.GetComponent<TweenPosition>();
		tp.eventReceiver = this.gameObject;
		// NGUI calls this method by name on eventReceiver when the 0.3 s move ends.
		tp.callWhenFinished = "FinishMoveAnimation";
		tp.duration = 0.3f;
		tp.from = targetObject.transform.localPosition;
		tp.to = UniversalBarManager.INSTANCE.targetHeartStageGO.transform.localPosition;
		tp.Play(true);		
	}

	void FinishMoveAnimation()
	{		
		StartScaleAndFade(currentObject);
	}
	

	void StartScaleAndFade(GameObject targetObject)
	{
		// Uses the container reference that StageRootScript.Awake places on mScript.Instance.
		mScript.Instance.SpecialItemContainer.SetActive(true);
		mScript.Instance.UIEventListenerAwake ();
		
		AudioManager.Instance.PlayOneShotWithClip (AudioManager.Instance.wink_2);
		
		TweenScale ts = targetObject.GetComponent<TweenScale>();
		ts.duration = 0.2f;
		ts.from = targetObject.transform.localScale;
		// Doubles x and y and keeps z.
		ts.to = new Vector3(ts.from.x * 2, ts.from.y * 2, ts.from.z);
		
		TweenAlpha ta = targetObject.GetComponent<TweenAlpha>();
		ta.eventReceiver = this.gameObject;
		ta.from = 1.0f;
		ta.to = 0f;
		ta.duration = 0.3f;
		// The callback sits on the alpha tween, the longer of the two (0.3 s against 0.2 s), so
		// both have ended when it fires.
		ta.callWhenFinished = "FinishScaleAndFade";
		
		ts.Play(true);
		ta.Play(true);
	}
	
	void FinishScaleAndFade()
	{
		// Restores position, size and full opacity so the icon is ready for reuse, then spends the
		// heart; DecInfo ignores this in unlimited mode.
		currentObject.transform.localPosition = localLocation;
		UISprite currentSprite = currentObject.GetComponent<UISprite>();
		currentSprite.MakePixelPerfect();
		currentSprite.color = new Color(1f, 1f, 1f, 1f);
		PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.HEART, 1);
		isFinishAnimation = true;
	}
}
