using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"EndGameTouramentScence": the end of an endless round.</summary>
	public static void BuildEndGameTournament()
	{
		Make<EndGameTouramentScript>("EndGameTourament", "EndGameTouramentRoot");
	}

	/// <summary>"EndGameTimeAttackScene": the end of a time-attack round.</summary>
	public static void BuildEndGameTimeAttack()
	{
		Make<EndGameTimeAttackScript>("EndGameTimeAttack");
	}

	/// <summary>The level-up and unlock dialogs, loaded over the tournament end.</summary>
	public static void BuildEndGameDialog(bool withChameleons)
	{
		if (withChameleons) Make<EndGameDialogAnimatorWithUnlockedChameleons>("EndGameDialogAnimator", "EndGameDialogAnimator");
		else Make<EndGameDialogAnimator>("EndGameDialogAnimator", "EndGameDialogAnimator");
	}
}
