/*
 * Builds the shop half of "TouramentScene": the info holder and its buttons, the unlock and
 * confirm popups, four hidden item roots, the tab bar and the free gift. Nearly all buttons are
 * wired through OnTap, which sends the message to the button's parent, so each button must sit
 * under the script that handles it. The order matters: the roots come before the tabs that take
 * them, the unlock popup before the tabs that add their mode objects under it, and BuildSocial
 * later finds this holder by type.
 */
using UnityEngine;

public static partial class GameScenes
{
	/// <summary>
	/// "TouramentScene", the shop part: the info holder with its buttons, the tab bar, the four item
	/// roots (hidden until their tab opens) filled from the LevelConfig asset, the unlock and
	/// confirm popups and the free gift.
	/// </summary>
	public static void BuildShop()
	{
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		// The number of chameleon items follows this asset's ChameleonShopInfos length.
		LevelConfig config = Resources.Load<LevelConfig>("GameAssets/LevelConfig");

		GlobalInfoHolderScript holder = Make<GlobalInfoHolderScript>("GlobalInfoHolder");
		GameObject h = holder.gameObject;
		holder.ListViewCamera.gameObject.AddComponent<UIDraggableCamera>();
		holder.BtnPlayLabel.gameObject.AddComponent<UILocalize>();
		holder.BtnPlay.AddComponent<BoxCollider>();
		OnTap(holder.BtnPlay, "OnBtnPlayClicked");
		OnTap(holder.BtnBack, "OnBtnBackClicked");
		OnTap(holder.CloseExchangeContainerBtn, "OnCloseExchangeBtnClicked");
		// These buttons are children of the holder, so their taps go to the holder's handlers.
		OnTap(Child(h, "BtnGameCenter"), "OnBtnGameCenterClicked");
		OnTap(Child(h, "BtnInbox"), "OnBtnInboxClicked");
		OnTap(Child(h, "BtnExchange"), "OnExchangeBtnClicked");
		OnTap(Child(h, "BtnFree"), "OnBtnFreeClicked");
		OnTap(Child(h, "BtnRestore"), "OnBtnRestoreClicked");
		holder.ExchangeContainer.SetActive(false);
		holder.PopupGameCenter.SetActive(false);
		holder.PopupLoginFB.SetActive(false);

		PopupUnlockItemScript popup = Make<PopupUnlockItemScript>("PopupUnlock");
		// Passing true includes inactive children, so labels inside hidden parts are localized
		// too.
		foreach (UILabel label in popup.GetComponentsInChildren<UILabel>(true))
			label.gameObject.AddComponent<UILocalize>();
		OnTap(Child(popup.gameObject, "BtnBuy"), "OnBtnBuyClicked");
		OnTap(Child(popup.gameObject, "BtnClose"), "Dismiss");
		OnTap(popup.CandyUnlockedBtn, "unlockCandyItem");
		popup.CandyUnlockedBtn.SetActive(false);
		// The popup stays hidden until a buy shows it. Each tab adds its own mode object under it.
		popup.gameObject.SetActive(false);
		holder.PopupUnlock = popup.gameObject;

		PopupConfirmScript confirm = Make<PopupConfirmScript>("PopupConfirm");
		OnTap(Child(confirm.gameObject, "BtnYes"), "OnBtnYesClicked");
		confirm.gameObject.SetActive(false);
		holder.PopupConfirmForRestoreIAB = confirm.gameObject;

		CandyRootScript candyRoot = Root<CandyRootScript>("CandyRoot", h);
		candyRoot.GameLevelConfig = config;
		candyRoot.ItemPrefabData = ShopItem<CandyItemScript>("Shop/CandyItem").gameObject;
		ChameleonRootScript chameleonRoot = Root<ChameleonRootScript>("ChameleonRoot", h);
		chameleonRoot.GameLevelConfig = config;
		// One item is held under the root for each ChameleonShopInfos entry. Three entries give
		// ChameleonItem0 to ChameleonItem2, while the other roots take one item prefab.
		chameleonRoot.ItemObjects = new GameObject[config.ChameleonShopInfos.Length];
		for (int i = 0; i < chameleonRoot.ItemObjects.Length; i++)
			chameleonRoot.ItemObjects[i] = ShopItem<ChameleonItemScript>("ChameleonItem" + i, chameleonRoot.gameObject).gameObject;
		PlaceRootScript placeRoot = Root<PlaceRootScript>("PlaceRoot", h);
		placeRoot.GameLevelConfig = config;
		placeRoot.ItemPrefabData = ShopItem<PlaceItemScript>("Shop/PlaceItem").gameObject;
		SpecialRootScript specialRoot = Root<SpecialRootScript>("SpecialRoot", h);
		SpecialItemScript special = ShopItem<SpecialItemScript>("Shop/SpecialItem");
		OnTap(special.BtnBuy.gameObject, "OnBtnBuyClicked");
		specialRoot.ItemPrefabData = special.gameObject;
		holder.ChameleonRootObject = chameleonRoot.gameObject;
		holder.PlaceRootObject = placeRoot.gameObject;

		TabContainerScript tabBar = Make<TabContainerScript>("TabContainer");
		holder.TabContainer = tabBar.gameObject;
		holder.SavedTabObject = Tab<CandiesTabScript>(tabBar, h, candyRoot.gameObject, popup).gameObject;
		holder.ChameleonTabContainer = Tab<ChameleonsTabScript>(tabBar, h, chameleonRoot.gameObject, popup).gameObject;
		Tab<PlacesTabScript>(tabBar, h, placeRoot.gameObject, popup);
		specialRoot.mSpecialTabObj = Tab<SpecialTabScript>(tabBar, h, specialRoot.gameObject, popup).gameObject;

		// The object stays inactive while the script and its button colliders are set up, and is
		// switched on only at the end.
		GameObject giftObject = new GameObject("FreeGift");
		giftObject.SetActive(false);
		FreeGiftScript gift = Host.Add<FreeGiftScript>(giftObject);
		gift.GlobalInfoHolderObj = h;
		gift.BtnFreeGiftImage.gameObject.AddComponent<BoxCollider>();
		gift.BtnCollectGift.gameObject.AddComponent<BoxCollider>();
		OnTap(gift.BtnCollectGift.gameObject, "OnReceiveFreeGifts");
		giftObject.SetActive(true);
	}

	/// <summary>
	/// A button whose tap sends the message to the object it belongs to (its parent); in a prefab
	/// each copy's button reaches its own copy.
	/// </summary>
	static void OnTap(GameObject button, string message)
	{
		// The button must have a parent; its message goes to that parent, not to the button
		// itself.
		Tap(button, button.transform.parent.gameObject, message);
	}

	/// <summary>An item root, hidden until its tab opens; its table's children are its items only.</summary>
	static T Root<T>(string name, GameObject holder) where T : Component
	{
		var go = new GameObject(name);
		// The object is switched off before its components are added, so the table and the root
		// script wait for their tab.
		go.SetActive(false);
		go.AddComponent<UITable>();
		T root = go.AddComponent<T>();
		((dynamic)root).GlobalInfoHolder = holder;
		return root;
	}

	/// <summary>A shop item, a prefab or one held under its root: buttons with their sprites, labels localized.</summary>
	static T ShopItem<T>(string name, GameObject root = null) where T : Component
	{
		// Without a root, name is a prefab path; with one, it names a child of that root.
		T item = root == null ? Prefab<T>(name) : Host.Add<T>(Child(root, name));
		item.gameObject.AddComponent<UIDragCamera>();
		foreach (UIImageButton button in item.GetComponentsInChildren<UIImageButton>(true))
			button.target = button.gameObject.AddComponent<UISprite>();
		foreach (UILabel label in item.GetComponentsInChildren<UILabel>(true))
			label.gameObject.AddComponent<UILocalize>();
		// Each item type must have these containers and buttons, or the dynamic reads fail at run
		// time. The three groups start hidden.
		dynamic fields = item;
		foreach (GameObject group in new GameObject[] { fields.mUnlockGUIContainer, fields.mBuyGUIContainer, fields.mSelectGUIContainer })
			group.SetActive(false);
		OnTap(((UIImageButton)fields.mBtnBuy).gameObject, "OnBtnBuyClicked");
		OnTap(((UIImageButton)fields.mBtnCandy).gameObject, "OnBtnCandyClicked");
		OnTap((GameObject)fields.mUnlockGUI, "OnBtnCandyItemUnlockClicked");
		return item;
	}

	/// <summary>A tab of the tab bar: its sprite, its items root and its mode of the unlock popup.</summary>
	static T Tab<T>(TabContainerScript tabBar, GameObject holder, GameObject items, PopupUnlockItemScript popup) where T : BaseTabScript
	{
		// "CandiesTabScript" becomes "CandiesTab", and the popup's mode object becomes
		// "CandiesTabMode".
		T tab = Make<T>(typeof(T).Name.Replace("Script", ""));
		tab.transform.parent = tabBar.transform;
		tab.gameObject.AddComponent<BoxCollider>();
		Child<UISprite>(tab.gameObject, "Sprite");
		tab.GlobalInfoHolder = holder;
		tab.Items = items;
		tab.mPopupMode = Child(popup.gameObject, tab.name + "Mode");
		tab.mPopupMode.SetActive(false);
		return tab;
	}
}
