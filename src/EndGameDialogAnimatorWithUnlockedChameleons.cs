using UnityEngine;

public class EndGameDialogAnimatorWithUnlockedChameleons : EndGameDialogAnimator
{
	public GameObject UnlockDialogRoot;

	/// <summary>
	/// Returns the assigned scene object instead of creating it from a prefab, and keeps it as the
	/// base's unlock dialog, which ActiveLevelUpDialogRoot hides.
	/// </summary>
	public override GameObject GetUnlockDialogRoot()
	{
		mUnlockDialogObject = UnlockDialogRoot;
		return UnlockDialogRoot;
	}
}
