using UnityEngine;
using PlayHaven;

/// <summary>
/// Singleton set in Awake; Instance stays null until a TaskLoader has awoken.
/// </summary>
public class TaskLoader : MonoBehaviour
{
	private static TaskLoader _instance;
	public static TaskLoader Instance{
		get{return _instance;}
	}
	private bool mIsTapjoyShowedBefore = false;

	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// initialize the game session counter used to decide when ads are shown
		if(!PlayerPrefs.HasKey("gameSessions"))
		{
			PlayerPrefs.SetInt("gameSessions",0);
		}

		ShowPlacement ("game_launch");
	}


	public void IncreaseGameSession()
	{
		int sessions= PlayerPrefs.GetInt ("gameSessions");
		PlayerPrefs.SetInt ("gameSessions", ++sessions);
	}

	/// <summary>
	/// Ads show at 6, 9 and 12, at even counts 16 to 48, and at every count above 50; all other
	/// counts, including 3, 14 and 50, return false.
	/// </summary>
	private bool CheckRuleGameSessions()
	{
		int gameSessions = PlayerPrefs.GetInt ("gameSessions");
		Debug.Log ("sessions: " + gameSessions);

		if (gameSessions < 3) { //under 3 time player will not receive ads
			return false;
		}

		if (gameSessions > 50)
		{ //over 50 times player playing game, player gettings ads all the time
			return true;
		}

		if (gameSessions > 14 && gameSessions < 50 && gameSessions % 2 == 0)
		{ //between 14 and 50, every even time will shown ads
			return true;
		}

		if (gameSessions > 3 && gameSessions < 14 && gameSessions % 3 == 0)
		{ //between 3 and 14, every 3 times will shown ads
			return true;
		}

		return false;
	}

	public void ShowAdsToGetFreeDiamond()
	{
		TapjoyPlugin.ShowOffers();
	}

	public void ShowPlacement(string placement)
	{
		// No-ads mode blocks every placement, whatever the session count.
		if (!PlayerInfo.INSTANCE.IsNoAdsMode() && CheckRuleGameSessions())
		{
			Debug.Log("ShowPlacement: " + placement);
			PlayHavenManager.instance.ContentRequest(placement);
			PlayHavenManager.instance.OpenNotification();
		}
		else
		{
			Debug.Log("No adsmode or checkRuleGameSession is false, so don't allow to show PlayHeaven!");
		}
	}
}
