/*
 * Plays a one-shot fly effect each time the object is enabled. The object tweens to toGO's local
 * position in 0.5 s and plays a sound chosen by type. It then doubles its x and y scale over 0.3 s
 * while fading out over 0.5 s, and destroys itself when the fade ends. It needs TweenPosition,
 * TweenScale and TweenAlpha components on the same object.
 */
using UnityEngine;

public class FlyAnimation : MonoBehaviour {
	
	private Vector3 localScale;
	public GameObject toGO;
	public FlyingType type;

	void OnEnable () {
		StartPositionAnimation();
	}
	
	void StartPositionAnimation()
	{
		TweenPosition animation		= gameObject.GetComponent<TweenPosition>();
		animation.eventReceiver		= gameObject;
		animation.callWhenFinished	= "FinishPositionAnimation";	
		animation.duration			= 0.5f;
		animation.from				= gameObject.transform.localPosition;
		// Both local positions are used directly, so the object reaches toGO's spot only when both
		// objects share the same parent space.
		animation.to				= toGO.transform.localPosition;
		
		animation.Play(true);
	}
	
	void FinishPositionAnimation()
	{
		switch(type)
		{
		case FlyingType.FLYING_HEART:
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.success);
			break;
		case FlyingType.FLYING_COIN:
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.wink_2);
			break;
		case FlyingType.FLYING_DIAMOND:
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.success);
			break;	
		}
		// A type with no case above plays no sound but still scales and fades.
		StartScaleAndFade();
	}
	
	void StartScaleAndFade()
	{
		TweenScale scaleAnimation		= gameObject.GetComponent<TweenScale>();
		scaleAnimation.duration			= 0.3f;
		scaleAnimation.from				= gameObject.transform.localScale;
		scaleAnimation.to				= new Vector3(scaleAnimation.from.x * 2 , scaleAnimation.from.y * 2 , scaleAnimation.from.z);
		
		TweenAlpha alphaAnimation 		= gameObject.GetComponent<TweenAlpha>();
		alphaAnimation.eventReceiver 	= gameObject;
		alphaAnimation.from				= 1;
		alphaAnimation.to				= 0;
		alphaAnimation.duration			= 0.5f;
		alphaAnimation.callWhenFinished = "FinishScaleAndFade";
		
		scaleAnimation.Play(true);
		alphaAnimation.Play(true);
	}
	
	 void PlayAudioSource()
	{
		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		// Plays the attached AudioSource only when the player's music option is on.
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.MUSIC_STATE) == (int)PlayerInfo.OptionState.MUSIC_ON)
		{
			audioSource.GetComponent<AudioSource>().Play();
		}			
	}
	
	void FinishScaleAndFade()
	{
		// Triggered by the alpha tween's callback, since the scale tween has none set here.
		Destroy (gameObject);
	}
}
