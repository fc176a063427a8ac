using UnityEngine;

public class EndGameDialogAnimatorWithUnlockedChameleons : EndGameDialogAnimator
{
	public GameObject UnlockDialogRoot;

	/// <summary>
	/// Returns the assigned scene object instead of creating it from a prefab.
	/// </summary>
	public override GameObject GetUnlockDialogRoot()
	{
		return UnlockDialogRoot;
	}
}
