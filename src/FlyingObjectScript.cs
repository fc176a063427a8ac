/*
 * Plays a one-shot fly-away effect on its object. It moves the object from one point to another,
 * then doubles its scale while fading it out, then hides it, resets the tweens and runs the
 * caller's callback. Tween components are added on first use and chained through their finished
 * messages. A flag rejects new Fly calls until the sequence ends.
 */
using UnityEngine;

public class FlyingObjectScript : MonoBehaviour {

  
	#region Data Members
	private System.Action mCallback;

	private CustomTweenPosition mCustomTweenPosScript;

	private TweenScale mTweenScaleScript;

	private TweenAlpha mTweenAlphaScript;

    private bool mIsObjectFlying;
	#endregion                

	#region Intialization and Destruction
	protected CustomTweenPosition GetCustomTweenPositionScript()
	{
		if (mCustomTweenPosScript == null)
		{
			// Added disabled; Fly enables it, and its finished message starts the scale and fade
			// stage.
			mCustomTweenPosScript = gameObject.AddComponent<CustomTweenPosition>();
			mCustomTweenPosScript.eventReceiver = gameObject;
			mCustomTweenPosScript.callWhenFinished = "OnFlyingFinished";
			mCustomTweenPosScript.enabled = false;
			mCustomTweenPosScript.duration = 1f;
		}
		return mCustomTweenPosScript;
	}

	protected TweenScale GetTweenScaleScript()
	{
		if (mTweenScaleScript == null)
		{
			mTweenScaleScript = gameObject.AddComponent<TweenScale>();
			mTweenScaleScript.eventReceiver = gameObject;
			mTweenScaleScript.callWhenFinished = "OnScaleFinished";
			mTweenScaleScript.enabled = false;
			mTweenScaleScript.duration = 0.5f;
		}
		return mTweenScaleScript;
	}

	protected TweenAlpha GetTweenAlphaScript()
	{
		if (mTweenAlphaScript == null)
		{
			// Has no finished message; the scale tween's message ends the sequence, and both last
			// 0.5 seconds.
			mTweenAlphaScript = gameObject.AddComponent<TweenAlpha>();
			mTweenAlphaScript.from = 1;
			mTweenAlphaScript.to = 0;
			mTweenAlphaScript.enabled = false;
			mTweenAlphaScript.duration = 0.5f;
		}
		return mTweenAlphaScript;
	}
	#endregion

	#region Event Callbacks
	private void OnFlyingFinished()
	{
		GetCustomTweenPositionScript().enabled = false;
		GetTweenScaleScript().enabled = true;
		GetTweenAlphaScript().enabled = true;
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.wink_2);
	}

	private void OnScaleFinished()
	{
		if (mCallback != null)
		{
			// The callback runs before the object is hidden and the tweens are reset.
			mCallback();
		}
		gameObject.SetActive(false);
		GetCustomTweenPositionScript().Reset();
		GetTweenScaleScript().enabled = false;
		GetTweenScaleScript().Reset();
		GetTweenAlphaScript().enabled = false;
		GetTweenAlphaScript().Reset();
        mIsObjectFlying = false;
	}
	#endregion

	#region Public Functions
	public void Fly(Vector3 fromPos, Vector3 toPos, System.Action callback)
	{
		// A call made while flying is dropped, including its callback.
		if (mIsObjectFlying)
			return;

        mIsObjectFlying = true;

		if (callback != null)
		{
			// The wrapper clears itself after running, so each Fly's callback fires at most once.
			mCallback = () =>
			{
				callback();
				mCallback = null;
			};
		}

		GetCustomTweenPositionScript().from = fromPos;
		GetCustomTweenPositionScript().to = toPos;
		GetCustomTweenPositionScript().enabled = true;
		GetTweenScaleScript().from = transform.localScale;
		// The target is twice the local scale read at the moment Fly is called.
		GetTweenScaleScript().to = transform.localScale * 2;
        gameObject.SetActive(true);
	}
	#endregion
}
