/*
 * Drives the Facebook panel: a first-login diamond hint, profile and friend data fetching, and a
 * weekly friend ranking. Start picks among fetching data, deferring a login to the next update
 * event, or waiting. The ranking is built once from FacebookAPI friend data into Grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBInfo : MonoBehaviour
{
		public UILabel Name;

		public UITexture myIcon;
		public UITable table;
		public GameObject FBLginBtn;
		public GameObject weekPanel;
		public GameObject thirtyDiamond;
		public UILabel ScoreLab;
		public FBFriendRootScript FBRoot;
		public UIEventListener Weekly;
		public UIEventListener close;
		public UIGrid Grid;
		bool isFirst = true;
		public List<GameObject> friendList = new List<GameObject> ();
		private static FBInfo instance = null;
		public static FBInfo Instance {
				get {
						if (instance == null) {
								instance = FindObjectOfType (typeof(FBInfo)) as FBInfo;
						}
						return instance;
				}
		}

		/// <summary>
		/// The thirtyDiamond marker stays visible until "FIRSTTIMELOGIN" exists.
		/// </summary>
		public void Start ()
		{
				//first time to get 30 Dias
				if (!PlayerPrefs.HasKey ("FIRSTTIMELOGIN")) {
						thirtyDiamond.SetActive (true);
				} else {
						thirtyDiamond.SetActive (false);
				}

				if (FB.IsLoggedIn) {
						FacebookAPI.Instance.GetMyInfo ();
						FacebookAPI.Instance.GetMyFriendsInfo ();
				} else if (PlayerPrefs.HasKey ("FIRSTTIMELOGIN") && !FB.IsLoggedIn) {
						UpdateEvent.OnUpdateEvent += AnaliscIsFBInit;
				} 
				Weekly.onClick = delegate(GameObject go) {
						// The ranking is built only on the first open while logged in with the
						// friends' scores in; later opens just show the panel, so rows are never
						// duplicated.
						if (FB.IsLoggedIn && isFirst && FacebookAPI.Instance.FriendsInfo != null) {
								isFirst = false;
								CreateRank ();
						}else if(!FB.IsLoggedIn){
								UpdateEvent.OnUpdateEvent += AnaliscIsFBInit;
						}else
								weekPanel.SetActive (true);
				};
				close.onClick = delegate(GameObject go) {
						weekPanel.SetActive (false);
				};
		}

		/// <summary>
		/// Unsubscribes first so it runs once per subscription. It then logs in if the SDK is
		/// initialized, or initializes it otherwise.
		/// </summary>
		void AnaliscIsFBInit (GameObject e)
		{
				UpdateEvent.OnUpdateEvent -= AnaliscIsFBInit;
				if (FB.IsInitialized) {
						FacebookAPI.Instance.LoginEnter ();
				} else {
						FacebookAPI.Instance.DoInit ();
				}
		}

		/// <summary>
		/// Sorts the friend data in place, then fills rows from the end of the list, so the last
		/// entry after Sort gets rank 1. For example, with 3 friends, data[2] shows rank 1 and
		/// data[0] shows rank 3.
		/// </summary>
		void CreateRank ()
		{
				FacebookAPI.Instance.FriendsInfo.data.Sort ();
				weekPanel.SetActive (true);
				GameObject friendPrefab = Resources.Load ("friend") as GameObject;
				int friendCount = FacebookAPI.Instance.FriendsInfo.data.Count;
				for (int i = 0; i < friendCount; i++) {

						GameObject friend = (GameObject)Instantiate (friendPrefab);
						// After parenting, local position and scale are reset so each row keeps a
						// unit scale inside the grid; Grid.Reposition then lays the rows out.
						friend.transform.parent = Grid.transform;
						friend.transform.localPosition = new Vector3 (0, 0, 0.5f);
						friend.transform.localScale = new Vector3 (1, 1, 1);
						friend.transform.FindChild ("score").GetComponent<UILabel> ().text = FacebookAPI.Instance.FriendsInfo.data [friendCount - i - 1].score.ToString ();
						friend.transform.FindChild ("Name").GetComponent<UILabel> ().text = FacebookAPI.Instance.FriendsInfo.data [friendCount - i - 1].user.name;
						friend.transform.FindChild ("rankNum").GetComponent<UILabel> ().text = (i + 1).ToString ();
						// A picture still loading is set on the row when it arrives (GetPicture).
						FacebookAPI.Instance.FriendsInfo.data [friendCount - i - 1].Icon = friend.transform.FindChild ("icon").GetComponent<UITexture> ();
						friend.transform.FindChild ("icon").GetComponent<UITexture> ().mainTexture = FacebookAPI.Instance.FriendsInfo.data [friendCount - i - 1].Picture;
						friendList.Add (friend);
				}
				Grid.Reposition ();
	  
		}
}
