using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"EndGameTouramentScence": the end of an endless round, its three mission rows, the
	/// share badge and the new-record note.</summary>
	public static void BuildEndGameTournament()
	{
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		EndGameTouramentScript end = Make<EndGameTouramentScript>("EndGameTourament", "EndGameTouramentRoot");
		MissionRow(end.mission0, end);
		MissionRow(end.mission1, end);
		MissionRow(end.mission2, end);
		end.NewHighScore.SetActive(false);
		Host.Add<HighScoreText>(end.NewHighScore);
		Make<plusCoins>("plusCoins").plusCoins_Tourament = end.plusCoins;
		Tap(end.gameObject, "BtnContinue", end.gameObject, "OnBtnContinueClicked");
		Tap(end.gameObject, "BtnShareFB", end.gameObject, "OnBtnShareFBClicked");
	}

	/// <summary>A mission row: it slides and fades (ChangeMissionAnimation) over the labels of the
	/// end screen that show the missions.</summary>
	static void MissionRow(GameObject row, EndGameTouramentScript end)
	{
		Disabled(row.AddComponent<TweenPosition>());
		Disabled(row.AddComponent<TweenAlpha>());
		ChangeMissionAnimation anim = row.AddComponent<ChangeMissionAnimation>();
		anim.tourementPiranhaLabel = end.tourementPiranhaLabel;
		anim.tourementDetailPiranhaLabel = end.tourementDetailPiranhaLabel;
		anim.tourementCoinPiranhaLabel = end.tourementCoinPiranhaLabel;
		anim.tourementStarPiranhaLabel = end.tourementStarPiranhaLabel;
		anim.tourementMetersLabel = end.tourementMetersLabel;
		anim.tourementDetailMetersLabel = end.tourementDetailMetersLabel;
		anim.tourementCoinMetersLabel = end.tourementCoinMetersLabel;
		anim.tourementStarMetersLabel = end.tourementStarMetersLabel;
		anim.tourementAvoidSpiderLabel = end.tourementAvoidSpiderLabel;
		anim.tourementDetailAvoidSpiderLabel = end.tourementDetailAvoidSpiderLabel;
		anim.tourementCoinAvoidSpiderLabel = end.tourementCoinAvoidSpiderLabel;
		anim.tourementStarAvoidSpiderLabel = end.tourementStarAvoidSpiderLabel;
		anim.piranhaSpriteActive = end.piranhaSpriteActive.gameObject;
		anim.mettersSpriteActive = end.mettersSpriteActive.gameObject;
		anim.avoidSpiderSpriteActive = end.avoidSpiderSpriteActive.gameObject;
	}

	/// <summary>"EndGameTimeAttackScene": the end of a time-attack round, with its star row
	/// (children "1".."3" of endStars) and the share badge.</summary>
	public static void BuildEndGameTimeAttack()
	{
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		EndGameTimeAttackScript end = Make<EndGameTimeAttackScript>("EndGameTimeAttack");
		for (int star = 1; star <= 3; star++) Child(end.endStars, star.ToString());
		Make<plusCoins>("plusCoins").plusCoins_TimeAttack = end.plusCoins;
		Tap(end.endGameGroupButtons, "BtnContinue", end.gameObject, "OnBtnContinueClicked");
		Tap(end.endGameGroupButtons, "BtnShareFB", end.gameObject, "OnBtnShareFBClicked");
	}

	/// <summary>The level-up and unlock dialogs, loaded over the tournament end. The scene with the
	/// unlocked chameleons holds its unlock dialog (with the chameleon's animation); the other
	/// takes it from a prefab, as both take the level-up dialog and the unlocked candy and place.</summary>
	public static void BuildEndGameDialog(bool withChameleons)
	{
		EndGameDialogAnimator animator;
		if (withChameleons)
		{
			var withUnlocked = Make<EndGameDialogAnimatorWithUnlockedChameleons>("EndGameDialogAnimator", "EndGameDialogAnimator");
			withUnlocked.UnlockDialogRoot.SetActive(false);
			UnlockLabels(Host.Add<EndGameUnlockDialogWithChameleons>(withUnlocked.UnlockDialogRoot));
			Tap(withUnlocked.UnlockDialogRoot, "BtnClose", withUnlocked.gameObject, "OnPopupClosed");
			animator = withUnlocked;
		}
		else animator = Make<EndGameDialogAnimator>("EndGameDialogAnimator", "EndGameDialogAnimator");
		RegisterEndGamePrefabs(animator.gameObject);
	}

	/// <summary>The dialogs the animator makes on first use; their close buttons reach it.</summary>
	static void RegisterEndGamePrefabs(GameObject animator)
	{
		EndGameUnlockDialog unlock = Prefab<EndGameUnlockDialog>("EndGame/EndGameUnlockDialog");
		UnlockLabels(unlock);
		Tap(unlock.gameObject, "BtnClose", animator, "OnPopupClosed");
		Tap(Prefab<EndGameLevelUpDialogScript>("EndGame/EndGameLevelUpDialog").gameObject, "BtnClose", animator, "OnPopupClosed");
		Prefab<UISprite>("EndGame/UnlockedCandy");
		Prefab<UISprite>("EndGame/UnlockedPlace");
	}

	/// <summary>The unlock dialog's two labels show the text of a key (UILocalize).</summary>
	static void UnlockLabels(EndGameUnlockDialog dialog)
	{
		dialog.UnlockMessageLabel.gameObject.AddComponent<UILocalize>();
		dialog.UnlockedLabel.gameObject.AddComponent<UILocalize>();
	}
}
