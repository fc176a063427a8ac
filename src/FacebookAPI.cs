/*
 * Connects the game to Facebook through the Facebook SDK: initialisation, login, score upload and
 * fetch, wall posts, friend invites and profile and friend pictures. DoInit leads to SetInit,
 * which logs in right away, and LoginAuthCallback then picks the work to do from the loaded
 * scene's name. Results land in the FBInfo UI singleton and in the FriendsInfo list, which other
 * code reads through the static Instance. Invited friend IDs and one-time rewards (post bonuses,
 * first-login diamonds) are kept in PlayerPrefs, so they last across sessions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Facebook;



public class FacebookAPI : MonoBehaviour
{
		/// <summary>
		/// Set in Awake, so the most recently awoken FacebookAPI wins.
		/// </summary>
		public static FacebookAPI Instance;
		private string userName;
		private Texture playerPic;
		private int playerScore = 0;
		public FacebookFriendListJson FriendsInfo;
		/// <summary>
		/// IDs of friends already invited, saved as a JSON array under INVITEDFRIENDLIST so the
		/// invite reward goes to each ID only once.
		/// </summary>
		public List<string> InvitedFriendsID = new List<string>();
		/// <summary>
		/// Friend whose picture is being fetched; -1 means none yet, because
		/// StartGetFriendPictureUrl increments before use.
		/// </summary>
		private int GetUrlIndex = -1;
		/// <summary>
		/// Raised when the current friend's picture is finished or failed, so GetFriendPictureUrl
		/// moves on to the next friend.
		/// </summary>
		private bool isGetUrl = false;

		void Awake ()
		{
				Instance = this;
		}

		void Start ()
		{
				// Restores the list saved by SaveInvitedFriendList; with no saved key it starts
				// empty.
				if (PlayerPrefs.HasKey ("INVITEDFRIENDLIST")) {
						InvitedFriendsID = JsonMapper.ToObject<List<string>> (PlayerPrefs.GetString ("INVITEDFRIENDLIST"));
				} else {
						InvitedFriendsID = new List<string> ();
				}
		}

		public void DoInit ()
		{
				FB.Init (this.SetInit, this.OnHideUnity, null);
		}

		public void LoginEnter ()
		{
				// publish_actions is requested because SetMyHighScore posts to /me/scores and Post
				// writes to the feed.
				FB.Login("public_profile,user_friends,publish_actions",LoginAuthCallback);
		}

		
		
		public void SetMyHighScore (int Score)
		{
				//分數設到FB上
				var meScore = new Dictionary<string, string> ();
				meScore.Add ("score", Score.ToString());
				FB.API ("/me/scores", HttpMethod.POST, delegate(FBResult result) {
				}
				, meScore);
		}

		public void GetMyHighScore ()
		{
				string JsonTxt = string.Empty;
				FB.API ("/me/scores", HttpMethod.GET, delegate(FBResult result) {
						if (result.Error != null) {
								return;
						}
						JsonTxt = result.Text;
						JsonData json = JsonMapper.ToObject (JsonTxt);
						// An empty data array means no score has been posted yet, so the shown
						// score is left unchanged.
						if (json ["data"].Count == 0) {
								return;
						}
						// Only the first entry is read; that is the player's own score for this
						// app.
						int Score = (int)json ["data"] [0] ["score"];
						playerScore = Score;
						if (FBInfo.Instance) {
								FBInfo.Instance.ScoreLab.text = Score.ToString ();
						}
						print ("FB分數:" + Score);
				}
				, null);
		}
		//邀請好友
		public void InviteFriends (string message = "")
		{
				FacebookDelegate callback = delegate(FBResult result) {
						if (result.Error != null) {
								print ("invitation rejected");
						} else {
								print ("FB 好友邀請回傳值:  " + result.Text);
								
								// Only a response starting with a request field holds the invited
								// IDs in its to array; anything else counts as failure.
								if (result.Text != null && result.Text.StartsWith ("{\"request\"", System.StringComparison.Ordinal)) {
										JsonData response = JsonMapper.ToObject (result.Text);
										// Rewards once per ID not yet in the list, before any are
										// added. Inviting A (new) and B (already invited) gives
										// one reward.
										for(int i=0;i<response["to"].Count;i++){
												if(!InvitedFriendsID.Contains(response["to"][i].ToString())){
														OnInvitedCallBack ();
												}
										}
										// Duplicates can be added here; the Contains check above
										// still stops a second reward.
										for(int i=0;i<response["to"].Count;i++){
												InvitedFriendsID.Add(response["to"][i].ToString());
										}
										SaveInvitedFriendList();
								} else {
										print ("fail----");
								}
						}
				};
				// An empty title and data with no filters open the SDK's default friend picker.
				FB.AppRequest (message, null, null, null, null,string.Empty , string.Empty, callback);
		}
		private void SaveInvitedFriendList(){
				string JsonTxt=JsonMapper.ToJson(InvitedFriendsID);
				PlayerPrefs.SetString("INVITEDFRIENDLIST",JsonTxt);
		}
		public void OnInvitedCallBack ()
		{
				//獲得鑽石
				
				print ("給我鑽石");
				FBInfo.Instance.FBRoot.AnimationInvite ();
		}


		/*post在牆上*/
		public void Post (string score = "")
		{
				string Message = "I got " + score + " score in Candy Meleon";
				FB.Feed (toId : string.Empty, link : DataBase.Instance.link, linkName : Message, linkCaption : "Candy Meleon"
						, linkDescription : "Come and beat me!", picture : "https://downloads.example/CandyMeleon/icon300.png", 
						mediaSource : string.Empty, actionName : string.Empty, actionLink : string.Empty, reference : string.Empty, properties : null, 
						callback : delegate(FBResult result) {
						Debug.Log ("Feed: " + result.Text);
						// A response that starts with an id field is taken as a successful post;
						// cancelled or failed posts give no coins.
						if (result.Text != null && result.Text.StartsWith ("{\"id\":", System.StringComparison.Ordinal)) {

								Debug.Log ("PostThreeTimes: " + PlayerPrefs.GetInt ("POSTONFACEBOOKTHREETIMES"));
							
								// Rewards 200 coins for each of the first three posts. On the
								// third, the extra-coins object in the current end-game scene is
								// hidden.
								if (PlayerPrefs.HasKey ("POSTONFACEBOOKTHREETIMES")) {
										if (PlayerPrefs.GetInt ("POSTONFACEBOOKTHREETIMES") < 3) {
												PlayerPrefs.SetInt ("POSTONFACEBOOKTHREETIMES", PlayerPrefs.GetInt ("POSTONFACEBOOKTHREETIMES") + 1);
												PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 200, true);
												if(PlayerPrefs.GetInt ("POSTONFACEBOOKTHREETIMES") == 3){
														if(Application.loadedLevelName == "EndGameTouramentScence")plusCoins.Instance.plusCoins_Tourament.SetActive(false);
														if(Application.loadedLevelName == "EndGameTimeAttackScene")plusCoins.Instance.plusCoins_TimeAttack.SetActive(false);
												}
										}
								} else {
										// First post ever: starts the count at 1 with the same
										// 200-coin reward.
										PlayerPrefs.SetInt ("POSTONFACEBOOKTHREETIMES", 1);
										PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.COIN, 200, true);
								}
						}
				});
		}
		//註冊一些要的變數
		public void GetMyInfo ()
		{
				FB.API ("/me", HttpMethod.GET, delegate(FBResult result) {
						if (result.Error != null) {
								return;
						}
						JsonData json = JsonMapper.ToObject (result.Text);
						string name = (string)json ["name"];
						// Profile is shown at once with the score and picture held so far;
						// GetMyHighScore and GetMyPicture update ScoreLab and myIcon when their
						// requests finish.
						GetMyHighScore ();
						userName = name;
						ShowMyProfile ();
						print ("Name:" + name);
						// redirect=false makes Graph return JSON with data.url instead of the
						// image, and that URL is then downloaded.
						FB.API ("/me/picture?redirect=false&width=500&height=500", HttpMethod.GET, delegate (FBResult _result) {
								if (_result.Error != null) {
										return;
								}
								JsonData _json = JsonMapper.ToObject (_result.Text);
								StartCoroutine ("GetMyPicture", (string)_json ["data"] ["url"]);
						}
						, null);
				}
				, null);
		}

		public void ShowMyProfile ()
		{
				
				FBInfo.Instance.Name.gameObject.SetActive (true);
				FBInfo.Instance.myIcon.gameObject.SetActive (true);
				FBInfo.Instance.ScoreLab.gameObject.SetActive (true);
				FBInfo.Instance.Name.text = userName;
				FBInfo.Instance.FBLginBtn.SetActive (false);
				FBInfo.Instance.myIcon.mainTexture = playerPic;
				FBInfo.Instance.ScoreLab.text = playerScore.ToString ();
				FBInfo.Instance.table.Start ();
		}

		public void GetMyFriendsInfo ()
		{
				Debug.Log("GetMyFriendsInfo!!!");
				// Fetches the app's score list, each entry with user and score, which JsonMapper
				// maps onto FacebookFriendInfoJson by field name.
				FB.API ("/" + FB.AppId + "/scores?fields=user,score", HttpMethod.GET, delegate(FBResult result) {
						Debug.Log(result.Text + " " + result.Error);
						if (result.Error != null) {
								return;
						}
						Debug.Log("GetMyFriendsInfo");
						FriendsInfo = JsonMapper.ToObject<FacebookFriendListJson> (result.Text);
					
						// Resets so the picture chain starts again at friend 0.
						GetUrlIndex = -1;
						StartGetFriendPictureUrl ();
				}
				, null);
		}

		void StartGetFriendPictureUrl ()
		{
				isGetUrl = false;
				print(GetUrlIndex);
				// Friends are fetched one at a time. With 3 friends the index goes 0, 1, 2; at 2
				// the test 2 < 2 fails and the chain ends. An empty list ends it at once, since -1
				// < -1 is false.
				if (GetUrlIndex < FriendsInfo.data.Count - 1) {
						GetUrlIndex++;
						// Subscribed before the request, so the handler is in place when isGetUrl
						// becomes true.
						UpdateEvent.OnUpdateEvent += GetFriendPictureUrl;
						FB.API ("/" + FriendsInfo.data [GetUrlIndex].user.id + "/picture?redirect=false&width=500&height=500"
								, HttpMethod.GET, delegate (FBResult _result) {
								if (_result.Error != null) {
										Debug.Log ("_result.Error != null");
										// Moves on to the next friend; this one keeps no picture.
										isGetUrl = true;
										return;
								}
								Debug.Log (FriendsInfo.data [GetUrlIndex].PictureUrl);
								JsonData _json = JsonMapper.ToObject (_result.Text);
								Debug.Log ((string)_json ["data"] ["url"]);
								FriendsInfo.data [GetUrlIndex].PictureUrl = (string)_json ["data"] ["url"];
								StartCoroutine ("GetPicture", GetUrlIndex);
						}, null);
				} else {
						Debug.Log ("朋友資訊讀取完成");
				}
		}

		private void GetFriendPictureUrl (GameObject e)
		{
				// Unsubscribes first, so each friend's request starts only once.
				if (isGetUrl) {
						UpdateEvent.OnUpdateEvent -= GetFriendPictureUrl;
						StartGetFriendPictureUrl ();
				}
		}
	
		IEnumerator GetMyPicture (string url)
		{
				WWW www = new WWW (url);
				yield return www;
				Texture MyPicture = www.texture;
				playerPic = MyPicture;
				FBInfo.Instance.myIcon.mainTexture = MyPicture;
		}

		IEnumerator GetPicture (int i)
		{
				WWW www = new WWW (FriendsInfo.data [i].PictureUrl);
				yield return www;
				print("GetPicture " + i);
				FriendsInfo.data [i].Picture = www.texture;
				if (FriendsInfo.data [i].Icon != null) {
						FriendsInfo.data [i].Icon.mainTexture = www.texture;
				}
				// Set only after the texture is stored, so the next friend starts only when this
				// download is done.
				isGetUrl = true;
		}

		public void SetInit ()
		{
				// Login starts right after init, so DoInit alone takes the player through login.
				this.enabled = true;
				Debug.Log("SetInit");
				LoginEnter ();
		}

		public void OnHideUnity (bool isGameShown)
		{
				if (!isGameShown) {
						// Pauses game time while the SDK's dialogs hide the game, and resumes it
						// after.
						Time.timeScale = 0;
				} else {
						Time.timeScale = 1;
				}
		}

		void LoginAuthCallback (FBResult result)
		{
				if (FB.IsLoggedIn) {
						if (Application.loadedLevelName == "TouramentScene") {
								GetMyInfo ();
								GetMyFriendsInfo ();
						} else if (Application.loadedLevelName == "EndGameTouramentScence") {
								Instance.Post (GetComponent<EndGameTouramentScript> ().mScore.ToString ());
						} else if (Application.loadedLevelName == "EndGameTimeAttackScene") {
								Instance.Post (GetComponent<EndGameTimeAttackScript> ().scoreBase.ToString ());
						}
						Debug.Log("LoginAuthCallback");
						
						// FIRSTTIMELOGIN keeps the 30-diamond bonus to the first successful login
						// on this device.
						if(!PlayerPrefs.HasKey("FIRSTTIMELOGIN")){ 
							PlayerInfo.INSTANCE.IncInfo (PlayerInfo.InfoType.DIAMOND, 30, true);
							PlayerPrefs.SetInt("FIRSTTIMELOGIN",1);
						}
				} else {
						Debug.Log ("User cancelled login");
				}
		}
}

/// <summary>
/// Matches the data array of the app scores response.
/// </summary>
public class FacebookFriendListJson
{
		public List<FacebookFriendInfoJson> data;
}

/// <summary>
/// Score, user and PictureUrl come from Graph. Picture and Icon are filled in later by GetPicture
/// and by the ranking rows.
/// </summary>
public class FacebookFriendInfoJson : System.IComparable<FacebookFriendInfoJson>
{
		public juser user;
		public int score;
		public Texture Picture;
		public string PictureUrl;
		// The weekly ranking's row icon, once the row is built.
		public UITexture Icon;

		/// <summary>
		/// Ascending by score; a sort puts the lowest score first.
		/// </summary>
		public int CompareTo (FacebookFriendInfoJson other)
		{
				return score.CompareTo (other.score);
		}
}

public class juser
{
		public string id;
		public string name;
}
