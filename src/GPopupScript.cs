using UnityEngine;

/// <summary>
/// Base of the popups: Show activates the popup's object and Dismiss deactivates it, with the
/// close sound unless a subclass has turned it off for that call.
/// </summary>
public class GPopupScript : MonoBehaviour
{
	protected bool mTurnOnDismissedSoundOfBase = true;

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Dismiss()
	{
		if (mTurnOnDismissedSoundOfBase)
		{
			AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonCloseAudio_pop2_2);
		}
		gameObject.SetActive(false);
	}
}
