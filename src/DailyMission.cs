using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Seven-day login streak. curReward is the streak day (1..7), persisted under "CURRENTREWARD"; the
/// profiles and backGround lists are indexed 0..6, one slot per day.
/// </summary>
public class DailyMission : MonoBehaviour
{
		public int curReward;

		private static DailyMission instance = null;
		public UIEventListener ExitBtn;
		public GameObject AllPanels;
		public UILabel DaysLab;
		/// <summary>
		/// Color's constructor takes floats meant to be 0..1, so components like 199 clamp to full
		/// brightness when drawn; the inspector value overrides these anyway.
		/// </summary>
		public Color openCoin = new Color (199, 71, 255, 255);
		public Color closeCoin = new Color (78, 37, 99, 255);
		public Color openDiamond = new Color (105, 205, 255, 255);
		public Color closeDiamond = new Color (48, 78, 94, 255);
		public List<GameObject> profiles = new List<GameObject> ();
		public List<GameObject> backGround = new List<GameObject> ();

		public bool canReward;
		public bool isFirstTimeToPlay;

		void Awake ()
		{
				// A first launch seeds day 1 so RefreshUI has a valid case before IsNewDay runs.
				if (PlayerPrefs.HasKey ("CURRENTREWARD")) {
						curReward = PlayerPrefs.GetInt ("CURRENTREWARD");
				} else {
						curReward = 1;
						PlayerPrefs.SetInt ("CURRENTREWARD", curReward);
				}
		}

		public static DailyMission Instance {
				get {
						if (instance == null) {
								// Lazily builds the panel from the "DailyRoot" prefab when none
								// exists yet; that prefab must carry a DailyMission component.
								GameObject go = Instantiate (Resources.Load ("DailyRoot"), Vector3.zero, Quaternion.identity) as GameObject;            
								instance = go.GetComponent<DailyMission> ();        
						}            
						return instance;    
				}
		}

		void Start ()
		{

				ExitBtn.onClick = delegate(GameObject go) {
						AllPanels.gameObject.SetActive (false);
				};

				if (DataBase.Instance.firstIn) {
						AllPanels.SetActive (true);
						DataBase.Instance.firstIn = false;
				} else
						AllPanels.SetActive (false);
		}

		/// <summary>
		/// Decides whether a streak reward is due, using "ABRANDNEWDAY". Calendar dates are
		/// compared, so Jan 31 to Feb 1 is the next day and the same date a year later is a gap.
		/// </summary>
		public bool IsNewDay ()
		{
				DateTime today = DateTime.Now;
				if (PlayerPrefs.HasKey ("ABRANDNEWDAY")) {
						DateTime lastTime = DateTime.Parse (PlayerPrefs.GetString ("ABRANDNEWDAY"));
						print ("today.Day - lastTime.Day: " + (today.Day - lastTime.Day));
						// Exactly one calendar day later continues the streak; DailyLogin then
						// bumps curReward and restamps the key.
						if ((today.Date - lastTime.Date).Days == 1) {
								return true;
						} else if ((today.Date - lastTime.Date).Days == 0) {
								return false;
						} else {
								print ("Greater than 1");
								// Gap of two or more days: the streak drops to 0, and DailyLogin's
								// +1 brings it back to day 1 (DailyLogin restamps the key).
								Instance.curReward = 0;
								PlayerPrefs.SetInt ("CURRENTREWARD", Instance.curReward);
								return true;	
						}
				} else {
						//First Time Play
						print ("FIRST TIME PLAY");
						// First run: stamps today and marks day 1 as claimable. DailyLogin still
						// adds 1, so the first claim lands on day 2 unless isFirstTimeToPlay
						// forces the reward path in RefreshUI.
						PlayerPrefs.SetString ("ABRANDNEWDAY", System.DateTime.Now.ToString ());
						Instance.curReward = 1;
						PlayerPrefs.SetInt ("CURRENTREWARD", Instance.curReward);
						Instance.canReward = true;
						Instance.isFirstTimeToPlay = true;
						return true;
				}

		}

		/// <summary>
		/// Separate day check on the "DATE" key, used to reset daily missions. Returns true for a
		/// next day or a gap above one, and restamps the key then, so only the first
		/// check of a new day reports it.
		/// </summary>
		public bool AnotherDay ()
		{
				DateTime today = DateTime.Now;

				if (PlayerPrefs.HasKey ("DATE")) {
						//Not First Time to Login

						DateTime lastTime = DateTime.Parse (PlayerPrefs.GetString ("DATE"));
			
						print ("today.Day - lastTime.Day: " + (today.Day - lastTime.Day));

						if ((today.Date - lastTime.Date).Days == 1) {
								PlayerPrefs.SetString ("DATE", System.DateTime.Now.ToString ());
								return true;
						} else if ((today.Date - lastTime.Date).Days == 0) {
								return false;
						} else if ((today.Date - lastTime.Date).Days > 1) {
								PlayerPrefs.SetString ("DATE", System.DateTime.Now.ToString ());
								return true;
						}else {
								// A stamp later than today (the clock was set back) restamps the
								// date but reports no new day.
								PlayerPrefs.SetString ("DATE", System.DateTime.Now.ToString ());
								return false;
						}
				} else {
						//First Time to Login
						PlayerPrefs.SetString ("DATE", System.DateTime.Now.ToString ());
						return false;
			
				}
		}

	
		public void DailyLogin ()
		{
				
				// IsNewDay runs twice here; the second call gives the first one's answer, except on a
				// first launch, where it returns false and isFirstTimeToPlay pays day 1.
				print ("DailyMission.IsNewDay " + Instance.IsNewDay ());
				if (Instance.IsNewDay ()) {
						canReward = true;
						curReward += 1;
						PlayerPrefs.SetInt ("CURRENTREWARD", curReward);
						PlayerPrefs.SetString ("ABRANDNEWDAY", System.DateTime.Now.ToString ());
						// Clears the per-day counter for Facebook posts so it starts over each
						// rewarded day.
						PlayerPrefs.DeleteKey ("POSTONFACEBOOKTHREETIMES");
						print (curReward + " is circulating");
				} else {
						canReward = false;
				}
		
				RefreshUI ();
		
		}



		/// <summary>
		/// Pays the reward for the current day, if canReward is set, and recolors the day slots.
		/// canReward is always cleared on exit, so calling this again does not pay twice.
		/// </summary>
		public void RefreshUI ()
		{

				Instance.DaysLab.text = Instance.curReward.ToString ();
				print (curReward + "  " + canReward);
				if (isFirstTimeToPlay) {
						canReward = true;
				}

				// The payout alternates coins on odd days and diamonds on even days: 500, 5, 1000,
				// 10, 1500, 15, then 30 diamonds on day 7.
				switch (curReward) {
				case 1:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 500, true);
				
						}

						// Runs for i = 2 and 4 only, the coin slots after day 1.
						for (int i = 2; i < 5; i += 2) {
								profiles [i].SetActive (false);
								backGround [i].GetComponent<UITexture> ().color = closeCoin;
						}
						profiles [1].SetActive (true);
						profiles [2].SetActive (true);
						profiles [3].SetActive (true);
						profiles [4].SetActive (true);
						profiles [5].SetActive (true);
						profiles [6].SetActive (true);
						backGround [1].GetComponent<UITexture> ().color = closeDiamond;
						backGround [3].GetComponent<UITexture> ().color = closeDiamond;
						backGround [5].GetComponent<UITexture> ().color = closeDiamond;
						backGround [6].GetComponent<UITexture> ().color = closeDiamond;
						break;
				case 2:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 5, true);
				
						}
						//change the BG color and profile active
						for (int i = 2; i < 7; i++) {

								if (i == 2 || i == 4) {
										backGround [i].GetComponent<UITexture> ().color = closeCoin;
								} else {
										backGround [i].GetComponent<UITexture> ().color = closeDiamond;
								}

								profiles [i].SetActive (true);
						}
						break;
				case 3:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 1000, true);

						}

						for (int i = 3; i < 7; i++) {
								profiles [i].SetActive (true);
								if (i == 4) {
										backGround [i].GetComponent<UITexture> ().color = closeCoin;
								} else {
										backGround [i].GetComponent<UITexture> ().color = closeDiamond;
								}
						}
						break;
				case 4:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 10, true);
						}
			
						for (int i = 4; i < 7; i++) {
								profiles [i].SetActive (true);

								if (i == 4) {
										backGround [i].GetComponent<UITexture> ().color = closeCoin;
								} else {
										backGround [i].GetComponent<UITexture> ().color = closeDiamond;
								}
						}
						break;
				case 5:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 1500, true);
						}
						for (int i = 5; i < 7; i++) {
								profiles [i].SetActive (true);

								backGround [i].GetComponent<UITexture> ().color = closeDiamond;


						}
						break;
				case 6:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 15, true);
						}
						profiles [6].SetActive (true);

						backGround [6].GetComponent<UITexture> ().color = closeDiamond;
			
						break;
				case 7:
						if (canReward) {
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 30, true);
						}
						// After day 7 the streak is stored as 0, so the next valid login pays day
						// 1 again.
						curReward = 0;
						PlayerPrefs.SetInt ("CURRENTREWARD", curReward);
						break;
				// An out-of-range value resets to day 1 and recurses through DailyLogin. That call
				// calls RefreshUI again with curReward 1 or 2, so the recursion stops there.
				default:
						print (curReward + "default");
						curReward = 1;
						PlayerPrefs.SetInt ("CURRENTREWARD", curReward);
						DailyLogin ();
						for (int i = 0; i < 7; i++) {
								profiles [i].SetActive (true);
						}
		
						backGround [0].GetComponent<UITexture> ().color = closeCoin;
						backGround [2].GetComponent<UITexture> ().color = closeCoin;
						backGround [4].GetComponent<UITexture> ().color = closeCoin;
			
						backGround [1].GetComponent<UITexture> ().color = closeDiamond;
						backGround [3].GetComponent<UITexture> ().color = closeDiamond;
						backGround [5].GetComponent<UITexture> ().color = closeDiamond;
						backGround [6].GetComponent<UITexture> ().color = closeDiamond;
						break;
			
				}
				canReward = false;
		}
}
