using UnityEngine;

/// <summary>
/// Button of the universal bar's coin, heart and diamond dialogs; the GameObject name picks the
/// pack (the names mScript.BuyCoinAndDiamond reports), so renaming it in the scene disables it.
/// Coins and hearts are traded for diamonds; diamonds, unlimited hearts and no ads are bought
/// through CallBackReceiver, which grants them when the store answers paid.
/// </summary>
public class UniversalBarBtn : MonoBehaviour {

	void OnClick () {
		switch (gameObject.name) {
		case "Coin 1":
			TradeDiamonds (PlayerInfo.InfoType.COIN, 100, 1);
			break;
		case "Coin 2":
			TradeDiamonds (PlayerInfo.InfoType.COIN, 1000, 10);
			break;
		case "Coin 3":
			TradeDiamonds (PlayerInfo.InfoType.COIN, 3000, 25);
			break;
		case "Coin 4":
			TradeDiamonds (PlayerInfo.InfoType.COIN, 7000, 50);
			break;
		case "Coin 5":
			TradeDiamonds (PlayerInfo.InfoType.COIN, 15000, 100);
			break;
		case "X5HeartBtn":
			TradeDiamonds (PlayerInfo.InfoType.HEART, 5, 5);
			break;
		case "UnlimitedHeartBtn":
			CallBackReceiver.Instance.OnPurchase ("無限愛心", "60");
			break;
		case "Diamond 1":
			CallBackReceiver.Instance.OnPurchase ("30鑽石", "30");
			break;
		case "Diamond 2":
			CallBackReceiver.Instance.OnPurchase ("80鑽石", "60");
			break;
		case "Diamond 3":
			CallBackReceiver.Instance.OnPurchase ("250鑽石", "150");
			break;
		case "Diamond 4":
			CallBackReceiver.Instance.OnPurchase ("575鑽石", "300");
			break;
		case "Diamond 5":
			CallBackReceiver.Instance.OnPurchase ("1340鑽石", "590");
			break;
		case "Diamond 6":
			CallBackReceiver.Instance.OnPurchase ("4020鑽石", "1490");
			break;
		case "NoAdsBtn":
			CallBackReceiver.Instance.OnPurchase ("移除廣告", "150");
			break;
		case "CloseBtn":
			UniversalBarManager.INSTANCE.ShowDialogViewWithName (false);
			break;
		}
	}

	/// <summary>
	/// Charged only when the diamonds cover the price; otherwise the diamond dialog opens, as the
	/// shop's items do.
	/// </summary>
	void TradeDiamonds (PlayerInfo.InfoType infoType, int amount, int price) {
		if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.DIAMOND) >= price) {
			PlayerInfo.INSTANCE.DecInfo (PlayerInfo.InfoType.DIAMOND, price, true);
			PlayerInfo.INSTANCE.IncInfo (infoType, amount, true);
			mScript.Instance.BuyCoinAndDiamond (gameObject.name);
		} else {
			UniversalBarManager.INSTANCE.ShowDialogViewWithName (true, "DiamondDialogView");
		}
	}
}
