/*
 * Holds references to the four labels of the level-up dialog.
 */
using UnityEngine;

public class EndGameLevelUpDialogScript : MonoBehaviour
{
	public UILabel levelUpLabel;

	public UILabel leveUpScoreBonusLabel;

	public UILabel leveUpCoinLabel;

	public UILabel leveUpDiamondLabel;
}
