/*
 * Switches between the layout and gamePlay objects based on the static currentScence, which Start
 * always sets to the game value. Entering the game side also broadcasts OnRestartGame to every
 * active GameObject, so handlers such as GameState's restart their round.
 */
using UnityEngine;

public class ScenceManager : MonoBehaviour {
	
	public GameObject gamePlay;
	public GameObject layout;
	
	public const int UI_SCENCE = 0;
	public const int GAME_SENCE = 1;
	public static int currentScence;
	
	// Use this for initialization
	void Start () {
		currentScence = GAME_SENCE;
		switchScence();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	private void switchScence(){
		
		if (currentScence == UI_SCENCE) {
			Utility.SetActive(layout, true);
			Utility.SetActive(gamePlay, false);
		} else if (currentScence == GAME_SENCE) {
			Utility.SetActive(layout, false);
			Utility.SetActive(gamePlay, true);
			
			object[] allObjects = FindObjectsOfType(typeof(GameObject));
			foreach (GameObject sceneObject in allObjects) {
				sceneObject.SendMessage("OnRestartGame", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
