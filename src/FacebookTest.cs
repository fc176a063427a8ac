/*
 * Keyboard shortcuts for testing: Start logs the stored language settings, and each frame Update
 * checks keys that wipe saved preferences or change mission points, high score and hearts.
 */
using UnityEngine;

public class FacebookTest : MonoBehaviour
{

	

	// Use this for initialization
	void Start ()
	{

		// LanguageID indexes LANGUAGE_NAMES directly, so an out-of-range ID throws here.
		print("LanguageID  "+PlayerInfo.INSTANCE.LanguageID+" "+
			UniversalBarManager.INSTANCE.LANGUAGE_NAMES [PlayerInfo.INSTANCE.LanguageID]+" currentLanguageID_ NGUI: "
			+PlayerPrefs.GetString("Language"));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// Clears every saved key, including the "gameSessions" counter and the "begin game"
			// flag.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.DeleteKey("ABRANDNEWDAY");
			print ("pressed");
		}

		if(Input.GetKeyDown(KeyCode.A))
		{
			DataBase.Instance.missionValue.activePoint += 10 ;

		}
		if(Input.GetKeyDown(KeyCode.B))
		{

		}
		if(Input.GetKeyDown(KeyCode.Q))
		{
			FacebookAPI.Instance.SetMyHighScore(500);
		}

		if(Input.GetKeyDown(KeyCode.H))
		{
			PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.HEART,100,true);
		}

		if(Input.GetKeyDown(KeyCode.C))
		{
			PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.HEART,0,true);
		}
	}
}
