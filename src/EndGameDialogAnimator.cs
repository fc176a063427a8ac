/*
 * Builds the end-game unlock and level-up dialogs from prefabs as children of this object on first
 * request, caches their components, and switches which one is visible. Showing one dialog hides
 * the other only if that one already exists. The tournament script is found by tag on first use,
 * and OnPopupClosed starts its ShowDialog coroutine.
 */
using UnityEngine;

public class EndGameDialogAnimator : MonoBehaviour
{
	public GameObject DialogRoot;

	protected GameObject mUnlockDialogObject;

	protected GameObject mLevelUpDialogObject;

	private EndGameUnlockDialog mUnlockDialogScript;

	private EndGameLevelUpDialogScript mLevelUpDialogScript;

	private EndGameTouramentScript mEndGameTouramentScript;

	public virtual GameObject GetUnlockDialogRoot()
	{
		return Utility.LazyInstantiatePrefab("EndGame/EndGameUnlockDialog", base.gameObject, ref mUnlockDialogObject);
	}

	public EndGameUnlockDialog GetUnlockDialogScript()
	{
		if (mUnlockDialogScript == null)
		{
			mUnlockDialogScript = GetUnlockDialogRoot().GetComponent<EndGameUnlockDialog>();
		}
		return mUnlockDialogScript;
	}

	public GameObject GetLevelUpDialogRoot()
	{
		return Utility.LazyInstantiatePrefab("EndGame/EndGameLevelUpDialog", base.gameObject, ref mLevelUpDialogObject);
	}

	public EndGameLevelUpDialogScript GetLevelUpDialogScript()
	{
		if (mLevelUpDialogScript == null)
		{
			mLevelUpDialogScript = GetLevelUpDialogRoot().GetComponent<EndGameLevelUpDialogScript>();
		}
		return mLevelUpDialogScript;
	}

	public void ActiveUnlockDialogRoot()
	{
		// Reads the field, not the getter, so hiding never instantiates an unshown dialog.
		if (mLevelUpDialogObject != null)
		{
			mLevelUpDialogObject.SetActive(false);
		}
		GetUnlockDialogRoot().SetActive(true);
	}

	public void ActiveLevelUpDialogRoot()
	{
		if (mUnlockDialogObject != null)
		{
			mUnlockDialogObject.SetActive(false);
		}
		GetLevelUpDialogRoot().SetActive(true);
	}

	protected EndGameTouramentScript GetEndGameTouramentScript()
	{
		if (mEndGameTouramentScript == null)
		{
			mEndGameTouramentScript = GameObject.FindGameObjectWithTag("EndGameTouramentRoot").GetComponent<EndGameTouramentScript>();
		}
		return mEndGameTouramentScript;
	}

	private void OnPopupClosed()
	{
		// The coroutine runs on this component, so it stops if this object is disabled or
		// destroyed.
		StartCoroutine(GetEndGameTouramentScript().ShowDialog());
	}
}
