/*
 * Keeps one persistent object that holds mission progress, redeem code lists and a downloaded
 * link. On wake it restores mission flags from PlayerPrefs JSON, resetting them on a new calendar
 * day through DailyMission.AnotherDay. It then loads code lists from Resources text files and
 * starts the download if a network is reachable. During play the flags live in boolDic; when saved
 * they are flattened into missionValue.boolList in a fixed name order, which happens when the app
 * pauses. CheckPassword matches a typed code against the lists, pays coins or diamonds and writes
 * a localized message, while SetExpBonus and BonusMaturity store and test a bonus expiry time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using LitJson;

public  class DataBase : MonoBehaviour
{
		private static DataBase instance;
		/// <summary>
		/// Serialized as JSON under "MISSIONVALUES"; activePoint is the only value kept across the
		/// daily reset.
		/// </summary>
		public MissionValue missionValue;
		/// <summary>
		/// Mission name to completion flag. It must hold every name in the fixed name string before
		/// SaveMissionValues runs, or the lookup there throws KeyNotFoundException.
		/// </summary>
		public Dictionary<string,bool> boolDic = new Dictionary<string, bool> ();
		public List<string> coinPasswordList = new List<string> ();
		public List<string> DiamondPasswordList = new List<string> ();
		/// <summary>
		/// Single-use codes; any code redeemed from here or from uniqueDiamondList goes into
		/// usedPasswordList.
		/// </summary>
		public List<string> uniquePasswordList = new List<string> ();
		public List<string> uniqueDiamondList = new List<string> ();
		/// <summary>
		/// Persisted as a JSON string array under "TheUniquePasswordHaveBeenUsed", so a code is
		/// refused again after a restart.
		/// </summary>
		public List<string> usedPasswordList = new List<string> ();
		/// <summary>
		/// DailyMission.Start reads this to open its panel only on the first entry, then clears it;
		/// DontDestroyOnLoad keeps the cleared value across scene loads.
		/// </summary>
		public bool firstIn = true;
		string url = "https://files.example/GameNums_Controll/AppLink.txt";	
		public string link = "https://files.example/game/icon1024.png";

		/// <summary>
		/// Looks the object up in the scene on first use and caches it; returns null if no DataBase
		/// exists yet.
		/// </summary>
		public static DataBase Instance {
				get {
						if (instance == null) {
								instance = FindObjectOfType (typeof(DataBase)) as DataBase;
						}
						return instance;
				}
		}

		/// <summary>
		/// DontDestroyOnLoad keeps this object, and so the loaded lists and mission state, alive
		/// across scene changes. LoadMissionValues may create the DailyMission prefab through
		/// DailyMission.Instance as a side effect.
		/// </summary>
		void Awake ()
		{
				DontDestroyOnLoad (gameObject);
				LoadMissionValues ();
				LoadPasswordData ();
				// Without a network the coroutine is never started and link keeps its default
				// value.
				if (Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (LoadTextFile ());
				}
		}

		void Start ()
		{
				foreach (string str in usedPasswordList) {
					
						print ("usedListData:  " + str);
				}
		}
	
		/// <summary>
		/// The yield on the WWW object suspends until the request ends; only a successful response
		/// replaces link.
		/// </summary>
		IEnumerator LoadTextFile ()
		{

		
				WWW www = new WWW (url);
				yield return www;
				// A failed download leaves the link as it was.
				if (!string.IsNullOrEmpty (www.error)) {
						yield break;
				}
				// Trimming drops the trailing newline, so link holds just the text of the file.
				string data = www.data.Trim ();
				print (data);
				link = data.Trim ();
	
		
		}

		/// <summary>
		/// Three paths. With saved JSON on a new day (AnotherDay true), flags are cleared and
		/// activePoint carried over. With saved JSON on the same day, the flags are rebuilt from
		/// the list. With no key yet, it writes all-false flags and calls itself once; the key now
		/// exists, so the second call takes the first branch.
		/// </summary>
		public void LoadMissionValues ()
		{
				missionValue = new MissionValue ();
				if (PlayerPrefs.HasKey ("MISSIONVALUES")) {
						string str = PlayerPrefs.GetString ("MISSIONVALUES");
						missionValue = JsonMapper.ToObject<MissionValue> (str);
						// AnotherDay also restamps its "DATE" key, so only the first load of a day
						// resets. On a very first launch it stamps the key and returns false.
						if (DailyMission.Instance.AnotherDay ()) {
								PlayerPrefs.DeleteKey ("INVITEDFRIENDLIST");
								int activePoint = missionValue.activePoint;
								// The reset values reach PlayerPrefs only on the next
								// SaveMissionValues call, such as when the app pauses.
								missionValue = new MissionValue ();
								BoolDicInitialize ();
								missionValue.activePoint = activePoint;
						} else {
								LoadListToDic ();
						}
				} else {
						BoolDicInitialize ();
						//save
						SaveMissionValues ();
						// Recursion depth is one, because SaveMissionValues has just set
						// "MISSIONVALUES".
						LoadMissionValues ();			
				}
		}
		//Converting the dic key:string value:bool to a bool List and save as Json

		public void SaveMissionValues ()
		{
	
	
				// This name order sets the index of each flag in boolList, and LoadListToDic reads
				// with the same order. Reordering or inserting names would shift saved flags onto
				// other missions: a flag saved at index 2 would be read back under the name now at
				// index 2.
				string str = "HundredCandys/DoubleMealFiveTime/runAHundredmetter/TongueOut_200/Losing_10_Heart/DodgePiranha_10/DodgeSpider_5/DodgeStone_5/EatLadyBug_5";
				string[] splitStr = str.Split ('/');
	
				// The list is rebuilt rather than updated, so it always has exactly one entry per
				// name (nine here).
				missionValue.boolList.Clear ();
				for (int i = 0; i < splitStr.Length; i++) {
						missionValue.boolList.Add (boolDic [splitStr [i]]);
				}
				string json = JsonMapper.ToJson (missionValue);
				print (json);
				PlayerPrefs.SetString ("MISSIONVALUES", json);
		}
	
		//Converting the json(bool list) to bool dic key:string & value:bool

		void LoadListToDic ()
		{
				// Needs a boolList with at least as many entries as names; a shorter saved list
				// throws ArgumentOutOfRangeException at the indexer below.
				boolDic = new Dictionary<string, bool> ();
				print ("LoadListToDic call ");
				string str = "HundredCandys/DoubleMealFiveTime/runAHundredmetter/TongueOut_200/Losing_10_Heart/DodgePiranha_10/DodgeSpider_5/DodgeStone_5/EatLadyBug_5";
				string[] splitStr = str.Split ('/');
				for (int i = 0; i < splitStr.Length; i++) {
						boolDic.Add (splitStr [i].Trim (), missionValue.boolList [i]);
				}
		}

		//Initial bool list to the bool dic first time

		void BoolDicInitialize ()
		{
				print ("BoolDicInitialize call ");
				boolDic = new Dictionary<string, bool> ();
				string str = "HundredCandys/DoubleMealFiveTime/runAHundredmetter/TongueOut_200/Losing_10_Heart/DodgePiranha_10/DodgeSpider_5/DodgeStone_5/EatLadyBug_5";
				string[] splitStr = str.Split ('/');
				// Replaces the list in missionValue, so the dictionary and the list start
				// matching: every name false.
				missionValue.boolList = new List<bool> ();
		
				for (int i = 0; i < splitStr.Length; i++) {
						missionValue.boolList.Add (false);
				}
				for (int i = 0; i < splitStr.Length; i++) {
						boolDic.Add (splitStr [i], missionValue.boolList [i]);
				}
		}

		/// <summary>
		/// Expects three TextAssets in Resources named "Password", "Unique" and "UniqueDiamond"; a
		/// missing one gives null and the text access throws.
		/// </summary>
		void LoadPasswordData ()
		{
		
				print ("Call  LoadPasswordData");
				TextAsset passWordText = Resources.Load ("Password",typeof(TextAsset)) as TextAsset;
				TextAsset UniquePasswornText = Resources.Load ("Unique",typeof(TextAsset)) as TextAsset;
				TextAsset UniqueDPasswornText = Resources.Load ("UniqueDiamond",typeof(TextAsset)) as TextAsset;
				// Splitting on newline with RemoveEmptyEntries skips blank lines. A carriage
				// return, if present, stays on each entry; CheckPassword trims entries before
				// comparing.
				string[] tempText1 = UniquePasswornText.text.Split (new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
				string[] tempText2 = UniqueDPasswornText.text.Split (new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);          
				//clean up blank line/space
				foreach (string str in tempText1) {
						str.Trim ();
						uniquePasswordList.Add (str);
            
				}
				foreach (string str in tempText2) {
						str.Trim ();
						uniqueDiamondList.Add (str);
            
				}
				print ("uniqueList: " + uniquePasswordList.Count + "  uniqueDiamondList: " + uniqueDiamondList.Count);
				// The file is split into one array; its first half (Length / 2, rounded down)
				// becomes coin codes and the entries from index 5000 on become diamond codes.
				string[] passWordlist = passWordText.text.Trim ().Split ('\n');
		
				//clean up blank line/space to Trim() each element
				for (int i = 0; i < passWordlist.Length; i++) {
			
						passWordlist [i].Trim ();
				}
				for (int i = 0; i < passWordlist.Length / 2; i++) {
			
						coinPasswordList.Add (passWordlist [i].Trim ());
				}
				for (int i = 5000; i < passWordlist.Length; i++) {
			
						DiamondPasswordList.Add (passWordlist [i].Trim ());
				}
		
				// Restores codes redeemed in earlier sessions; without the key the list stays
				// empty.
				if (PlayerPrefs.HasKey ("TheUniquePasswordHaveBeenUsed")) {
						usedPasswordList = JsonMapper.ToObject<List<string>> (PlayerPrefs.GetString ("TheUniquePasswordHaveBeenUsed"));
				}
		}

		/// <summary>
		/// Checks in a fixed order: shared coin codes, shared diamond codes, the used-unique list,
		/// unique coin codes, then unique diamond codes. The first group that matches decides the
		/// result. List entries are trimmed but the argument is not, so the caller must pass the
		/// code already trimmed. Any language other than Chinese or Taiwan gets the English
		/// message.
		/// </summary>
		public void CheckPassword (string password)
		{
				bool isCoinPass = false;
				string temp = string.Empty;

				for (int i = 0; i < coinPasswordList.Count; i++) {
						if (coinPasswordList [i].Trim () == password) {
								isCoinPass = true;				
						}
				}
				if (isCoinPass) {
						// Shared codes pay once per device: only the key's presence is tested, and
						// the stored 0 is never read.
						if (PlayerPrefs.HasKey ("EXCHANGECOINS")) {
								//COINS was exchanged already
								switch (Localization.instance.currentLanguage) {
								case "English":
										temp = "Sorry! But you already Exchanged";
										break;
								case "Chinese":
										temp = "抱歉! 您已兑换过";
										break;
								case "Taiwan":
										temp = "抱歉! 您已兌換過";
										break;
								default:
										temp = "Sorry! But you already Exchanged";
										break;
								}

						} else {
								//COINS was not exchanged
								switch (Localization.instance.currentLanguage) {
								case "English":
										temp = "Exchange Sucess";
										break;
								case "Chinese":
										temp = "兑换成功";
										break;
								case "Taiwan":
										temp = "兌換成功";
										break;
								default:
										temp = "Exchange Sucess";
										break;
								}
								PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 5000, true);
								PlayerPrefs.SetInt ("EXCHANGECOINS", 0);
				
						}
				} else {
						//check if the password in the diamond pass list
						bool isDiaPass = false;
						for (int i = 0; i < DiamondPasswordList.Count; i++) {
								if (DiamondPasswordList [i].Trim () == password) {
										isDiaPass = true;				
								}
						}
						//if the password is in the diamons list
						if (isDiaPass) {
								// Same once-per-device rule as coins, on its own key, so one coin
								// code and one diamond code can each be redeemed once.
								if (PlayerPrefs.HasKey ("EXCHANGEDIAMOND")) {
										//DIAMONDS was exchanged already
										switch (Localization.instance.currentLanguage) {
										case "English":
												temp = "Sorry! But you already Exchanged";
												break;
										case "Chinese":
												temp = "抱歉! 您已兑换过";
												break;
										case "Taiwan":
												temp = "抱歉! 您已兌換過";
												break;
										default:
												temp = "Sorry! But you already Exchanged";
												break;
										}

								} else {
										switch (Localization.instance.currentLanguage) {
										case "English":
												temp = "Exchange Sucess";
												break;
										case "Chinese":
												temp = "兑换成功";
												break;
										case "Taiwan":
												temp = "兌換成功";
												break;
										default:
												temp = "Exchange Sucess";
												break;
										}
										//DIAMONDS was not exchanged
										PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 50, true);
										PlayerPrefs.SetInt ("EXCHANGEDIAMOND", 0);
								}
						} else {
								//check the unique password;
								bool isUni = false;
								// Becomes false when the code is already in usedPasswordList; both
								// unique lists are then skipped and the "already exchanged"
								// message from that loop stays in temp.
								bool firstCheck = true;
								//check the unique already in use list
								if (usedPasswordList.Count != 0) {
										foreach (string str in usedPasswordList) {
												if (password == str.Trim ()) {
														print ("抱歉! 您已兑换过");
														firstCheck = false;
														switch (Localization.instance.currentLanguage) {
														case "English":
																temp = "Sorry! But you already Exchanged";
																break;
														case "Chinese":
																temp = "抱歉! 您已兑换过";
																break;
														case "Taiwan":
																temp = "抱歉! 您已兌換過";
																break;
														default:
																temp = "Sorry! But you already Exchanged";
																break;
														}
														break;
												}
										}
								} else {
										firstCheck = true;
								}
				
				
				
								print ("first: " + firstCheck);
								//if this unique has been used, firstCheck = false, so dont check if it is coin list.
								if (firstCheck) {//check if it is a coin list
										foreach (string str2 in uniquePasswordList) {
												if (str2.Trim () == password) {
														isUni = true;
														usedPasswordList.Add (str2);
												
												
														string json = JsonMapper.ToJson (usedPasswordList);
														PlayerPrefs.SetString ("TheUniquePasswordHaveBeenUsed", json);
												}
										}
								}

								// A unique coin code pays 5000 coins, the same amount as a shared
								// coin code.
								if (isUni) {
										switch (Localization.instance.currentLanguage) {
										case "English":
												temp = "Exchange Sucess";
												break;
										case "Chinese":
												temp = "兑换成功";
												break;
										case "Taiwan":
												temp = "兌換成功";
												break;
										default:
												temp = "Exchange Sucess";
												break;
										}
										PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 5000, true);
								} else {
										//both !COIN list !Unique !diamond list
										//check if it is unique diamond list
										bool isUniDia = false;
										//if did not use, check ID it is a unique Diamond List
										if (firstCheck) {
												foreach (string str2 in uniqueDiamondList) {
														if (password == str2.Trim ()) {
																isUniDia = true;
																usedPasswordList.Add (str2);
																string json = JsonMapper.ToJson (usedPasswordList);
																PlayerPrefs.SetString ("TheUniquePasswordHaveBeenUsed", json);
														}
												}
										}
					
										//if this unique has been used, firstCheck = false, so dont check if it is diamond diamond list.
										if (isUniDia) {
												switch (Localization.instance.currentLanguage) {
												case "English":
														temp = "Exchange Sucess";
														break;
												case "Chinese":
														temp = "兑换成功";
														break;
												case "Taiwan":
														temp = "兌換成功";
														break;
												default:
														temp = "Exchange Sucess";
														break;
												}
												PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 50, true);
												print ("DIAMOND increase 50");
										} else {
												switch (Localization.instance.currentLanguage) {
												case "English":
														temp = "Passwrd not Exist";
														break;
												case "Chinese":
														temp = "兑换码不存在";
														break;
												case "Taiwan":
														temp = "兌換碼不存在";
														break;
												default:
														temp = "Passwrd not Exist";
														break;
												}
										}
					
								}

						}
				}
				// Every path sets temp before this point, so the label always shows a message for
				// the attempt.
				mScript.Instance.mExchangeLabel.text = temp;
		}
		
		/// <summary>
		/// Stores an expiry time as now plus hour hours; fractional values are allowed, for example
		/// 1.5 gives 90 minutes. A new call overwrites the previous expiry.
		/// </summary>
		public void SetExpBonus (double hour)
		{
	
				DateTime lastTime = DateTime.Now;
				lastTime = lastTime.AddHours (hour);
				PlayerPrefs.SetString ("XPBONUSDATAS", lastTime.ToString ());
		}
	
		/// <summary>
		/// True when no expiry is stored or the current time has reached it; false only before it.
		/// For example, SetExpBonus(2) at 10:00 stores 12:00: at 11:59 this returns false, and at
		/// 12:00 or later it returns true.
		/// </summary>
		public bool BonusMaturity ()
		{
		
				if (PlayerPrefs.HasKey ("XPBONUSDATAS")) {
						DateTime lastTime = DateTime.Parse (PlayerPrefs.GetString ("XPBONUSDATAS"));
						int returnNum = DateTime.Compare (DateTime.Now, lastTime);
						if (returnNum > 0) {
								//Time to send 
								return true;
						} else if (returnNum < 0) {
								//Time ahead of lasttime doesn't have to send
								return false;
						}else{
								return true;
						}
				} else {
						return true;
				}
		}

		/// <summary>
		/// pauseStatus is true when the app goes to the background. That is when mission flags and
		/// activePoint are written to PlayerPrefs.
		/// </summary>
		void OnApplicationPause (bool pauseStatus)
		{
	
				print ("****OnApplicationPause****  " + pauseStatus);
				if (pauseStatus) {
						SaveMissionValues ();
				}
		}

}
