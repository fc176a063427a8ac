/*
 * Counts a game session, then sends the first launch to MainGame after seeding defaults, and later
 * launches to MainMenu.
 */
using UnityEngine;

public class RootSceneScript : MonoBehaviour
{


	void Awake()
	{
		print("RootSceneScript: "+PlayerPrefs.GetInt("LanguageID"));
		TaskLoader.Instance.IncreaseGameSession();

		int beginGame = PlayerPrefs.GetInt("begin game");

		// GetInt returns 0 for a missing key, so only a run before "begin game" is saved takes
		// this branch.
		if (beginGame == 0)
        {
            MissionModelCal.INSTANCE.SetFirstTimeOnlyDefaultValues();
            PlayerPrefs.SetInt("begin game", 1);
			GameManager.modeGame = 2;
			PlayerPrefs.SetString("Language", "Taiwan");
			PlayerPrefs.SetInt("LanguageID", 11);
			mScript.Instance.countTuto(true);
            Application.LoadLevel("MainGame");
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
	}

}
