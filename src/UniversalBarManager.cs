using System;
using UnityEngine;

/// <summary>
/// The status bar shared by every scene (it lives on with StatusBarScript on the same object):
/// the flying hearts, coins, stars and diamonds, the heart, coin and diamond dialogs, the message
/// popups and the language switch.
/// </summary>
public class UniversalBarManager : MonoBehaviour {

	public static UniversalBarManager INSTANCE;

	/// <summary>
	/// True while one of the dialog views is shown; the pause menu ignores its buttons then.
	/// </summary>
	public static bool isShowingDialog = false;

	#region Data Members
	/// <summary>
	/// Indexed by PlayerInfo.LanguageID; each name is a language file in Resources. Index 11,
	/// the last, is "Taiwan", the first-launch language.
	/// </summary>
	public readonly string[] LANGUAGE_NAMES = new string[] {
		"English", "French", "German", "Italian", "Spanish", "Portuguese", "Dutch",
		"Russian", "Japanese", "Korean", "Chinese", "Taiwan"
	};

	public UIFont MainStoneHinge;
	public UIFont MainStoneHinge48;
	public UIFont MainStoneHinge72;

	// Found by the name the callers pass, which is the object's name.
	public GameObject HeartDialogView;
	public GameObject CoinDialogView;
	public GameObject DiamondDialogView;

	public GameObject popUpMessagePanel;
	public UILabel popUpMessageLabel;
	public GameObject xpBonusSucessPanel;
	public GameObject firstPurchasePanel;

	// Start points of the flying rewards; their local positions share the flying prefabs' parent
	// space.
	public GameObject fromBuyHeart;
	public GameObject fromCoinMission1;
	public GameObject fromCoinMission2;
	public GameObject fromCoinMission3;
	public GameObject fromStarMission1;
	public GameObject fromStarMission2;
	public GameObject fromStarMission3;
	public GameObject fromCoinLevelUp;
	public GameObject fromDiamondLevelUp;

	public GameObject targetHeartStageGO;

	// Inactive templates carrying a sprite, TweenPosition, TweenScale, TweenAlpha and a FlyAnimation
	// set to its type and target; each flight is a copy, as FlyAnimation destroys its object.
	public GameObject flyingHeartPrefab;
	public GameObject flyingCoinPrefab;
	public GameObject flyingDiamondPrefab;
	public GameObject flyingStarPrefab;

	// Each sits, hidden, on its icon of the bar, so its own local origin is the icon.
	public FlyingObjectScript flyingCoinObject;
	public FlyingObjectScript flyingDiamondObject;
	public FlyingObjectScript flyingHeartObject;
	#endregion

	#region Intialization and Destruction
	void Awake () {
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);

		ShowDialogViewWithName(false);
		ClosepopUpMessage();
		// The first purchase pays double until one is made (CallBackReceiver.MissionCheck).
		firstPurchasePanel.SetActive(!PlayerPrefs.HasKey(Prefs.firstPurchase));
	}
	#endregion

	#region Language
	public void ChangeToNextLanguage () {
		int nextLanguageID = (PlayerInfo.INSTANCE.LanguageID + 1) % LANGUAGE_NAMES.Length;
		string nextLanguage = LANGUAGE_NAMES[nextLanguageID];

		Localization.instance.currentLanguage = nextLanguage;
		PlayerInfo.INSTANCE.LanguageID = nextLanguageID;
		PlayerPrefs.SetString("Language", nextLanguage);
	}
	#endregion

	#region Dialogs and Popups
	/// <summary>
	/// Shows or hides the dialog view of that name; hiding without a name hides them all.
	/// </summary>
	public void ShowDialogViewWithName (bool show, string name = null) {
		isShowingDialog = false;
		foreach (GameObject dialogView in new GameObject[] { HeartDialogView, CoinDialogView, DiamondDialogView }) {
			if (name == null || dialogView.name == name) {
				dialogView.SetActive(show);
			}
			if (dialogView.activeSelf) {
				isShowingDialog = true;
			}
		}
	}

	public void ShowPopUpWithMessage (bool show, string message) {
		popUpMessageLabel.text = Localization.Localize(message);
		popUpMessagePanel.SetActive(show);
	}

	public void ShowXpBonusSucess () {
		xpBonusSucessPanel.SetActive(true);
	}

	/// <summary>
	/// Close button of the popups (CloseXpPanel).
	/// </summary>
	public void ClosepopUpMessage () {
		popUpMessagePanel.SetActive(false);
		xpBonusSucessPanel.SetActive(false);
	}

	/// <summary>
	/// The last heart shown in the status bar's heart row (children named "1" to "5"), the one a
	/// stage start flies away.
	/// </summary>
	public GameObject GetLastHeartObject () {
		GameObject lastHeart = null;
		foreach (Transform childTransform in GetComponent<StatusBarScript>().heartView.transform) {
			GameObject heart = childTransform.gameObject;
			if (heart.name.Length == 1 && heart.activeSelf
				&& (lastHeart == null || string.CompareOrdinal(heart.name, lastHeart.name) > 0)) {
				lastHeart = heart;
			}
		}
		return lastHeart;
	}
	#endregion

	#region Flying Effects
	/// <summary>
	/// Flies a copy of the type's template from fromLocalPos to its target; for show only.
	/// </summary>
	public void StartAnimationWithType (FlyingType type, Vector3 fromLocalPos) {
		GameObject template = null;
		switch (type) {
		case FlyingType.FLYING_HEART:
			template = flyingHeartPrefab;
			break;
		case FlyingType.FLYING_COIN:
			template = flyingCoinPrefab;
			break;
		case FlyingType.FLYING_DIAMOND:
			template = flyingDiamondPrefab;
			break;
		case FlyingType.FLYING_STAR:
			template = flyingStarPrefab;
			break;
		}

		GameObject flyingObject = (GameObject)Instantiate(template);
		flyingObject.transform.parent = template.transform.parent;
		flyingObject.transform.localPosition = fromLocalPos;
		flyingObject.transform.localScale = template.transform.localScale;
		// FlyAnimation starts its flight on activation.
		flyingObject.SetActive(true);
	}

	/// <summary>
	/// Changes the player's info at once (FORWARD adds value, BACKWARD takes it away) and flies
	/// the piece between the bar's icon and the world position: FORWARD to the bar, BACKWARD from
	/// it. The callback runs when the flight ends.
	/// </summary>
	public void MakeFlyingEffectAndChangeInfo (FlyingAnimationType animationType, FlyingDirection direction,
		int value, Vector3 position, Action callback) {
		FlyingObjectScript flyingObject = null;
		PlayerInfo.InfoType infoType = PlayerInfo.InfoType.COIN;
		switch (animationType) {
		case FlyingAnimationType.COIN:
			flyingObject = flyingCoinObject;
			infoType = PlayerInfo.InfoType.COIN;
			break;
		case FlyingAnimationType.DIAMOND:
			flyingObject = flyingDiamondObject;
			infoType = PlayerInfo.InfoType.DIAMOND;
			break;
		case FlyingAnimationType.HEART:
			flyingObject = flyingHeartObject;
			infoType = PlayerInfo.InfoType.HEART;
			break;
		}

		Vector3 pointPos = flyingObject.transform.parent.InverseTransformPoint(position);
		if (direction == FlyingDirection.FORWARD) {
			PlayerInfo.INSTANCE.IncInfo(infoType, value, true);
			flyingObject.Fly(pointPos, Vector3.zero, callback);
		} else {
			PlayerInfo.INSTANCE.DecInfo(infoType, value, true);
			flyingObject.Fly(Vector3.zero, pointPos, callback);
		}
	}

	/// <summary>
	/// As MakeFlyingEffectAndChangeInfo, for an item seen through the list view's camera: its
	/// position is carried over to the GUI camera's space first.
	/// </summary>
	public void MakeFlyingEffectAndChangeInfoForItemOfListView (FlyingAnimationType animationType,
		FlyingDirection direction, int value, GameObject itemOfListView, Action callback,
		Camera listViewCamera, Camera guiCamera) {
		Vector3 screenPos = listViewCamera.WorldToScreenPoint(itemOfListView.transform.position);
		Vector3 position = guiCamera.ScreenToWorldPoint(screenPos);
		MakeFlyingEffectAndChangeInfo(animationType, direction, value, position, callback);
	}
	#endregion
}
