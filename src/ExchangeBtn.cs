/*
 * Spends mission active points for coins or diamonds; the button object's name picks the price and
 * prize.
 */
using UnityEngine;

public class ExchangeBtn : MonoBehaviour
{
		/// <summary>
		/// Points 10/20/30/40/50/60 buy 200 coins, 5 diamonds, 800 coins, 10 diamonds, 1500 coins
		/// or 30 diamonds. With too few points nothing changes; for example, 25 points on "20P"
		/// leaves 5. An unknown name does nothing. The deducted points are held in missionValue and
		/// reach PlayerPrefs when DataBase saves on pause.
		/// </summary>
		void OnClick ()
		{
		switch (this.gameObject.name) {
				case "10P":
						if (DataBase.Instance.missionValue.activePoint >= 10) {
				
								print ("10P");
								DataBase.Instance.missionValue.activePoint -= 10;
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 200, true);
				
						}
						break;
				case "20P":
						if (DataBase.Instance.missionValue.activePoint >= 20) {
								print ("20P");
								DataBase.Instance.missionValue.activePoint -= 20;
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 5, true);
				
						}
						break;
				case "30P":
						if (DataBase.Instance.missionValue.activePoint >= 30) {
								print ("30P");
								DataBase.Instance.missionValue.activePoint -= 30;
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 800, true);
				
						}
						break;
				case "40P":
						if (DataBase.Instance.missionValue.activePoint >= 40) {
								print ("40P");
								DataBase.Instance.missionValue.activePoint -= 40;
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 10, true);
				
						}
						break;
				case "50P":
						if (DataBase.Instance.missionValue.activePoint >= 50) {
								print ("50P");
								DataBase.Instance.missionValue.activePoint -= 50;
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 1500, true);
				
						}
						break;
				case "60P":
						if (DataBase.Instance.missionValue.activePoint >= 60) {
								print ("60P");
								DataBase.Instance.missionValue.activePoint -= 60;
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 30, true);
				
						}
						break;
				}
				// The label is refreshed even when nothing was bought.
				MissionManager.Instance.activePointLab.text = DataBase.Instance.missionValue.activePoint.ToString ();
		}
}
