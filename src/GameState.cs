/*
 * Drives the in-game overlay: the Ready/Go intro, the time-attack "time up" ending, and the pause
 * menu with its resume, restart, back-to-menu and control-toggle actions. Pause, resume and
 * restart reach other objects by broadcasting OnPauseGame or OnResumeGame through SendMessage to
 * every active GameObject, and OnRestartGame arrives here the same way. The static
 * GameManager.timeAttack is set to 30 here and checked every frame in time-attack mode.
 * GameManager.modeGame picks which pause submenu shows and whether the intro and control sprite
 * are used; mode 2 skips both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;

public class GameState : MonoBehaviour {
	
	/// <summary>
	/// Both banner animations grow the sprite from MAX_SCALE by 0.1 for LOOP_SCALE steps, then by 1
	/// per step while alpha drops by 0.1 for LOOP_ALPHA steps: scale 30 to 34 to 39, alpha 1 to
	/// 0.5. Each step waits COMMON_DELAY, which in Unity lasts at least one frame, so the 45 steps
	/// take about 45 frames.
	/// </summary>
	private const float ALPHA_MAX = 1;
	private const int LOOP_ALPHA = 5;
	private const int LOOP_SCALE = 40;
	private const float MAX_SCALE = 30;
	private const float COMMON_DELAY = 0.01f;
	private const string READY_SPRIRE_NAME = "readygo-ready";
	private const string GO_SPRIRE_NAME = "readygo-go";
	
	protected bool paused = false;
	public GameObject pauseObj;
	public tk2dSprite timeUp;
	public GameObject bgTransform;
	public tk2dSprite timeStart;
	public tk2dSprite controlSprTimeAttack;
	/// <summary>
	/// Latch so Update starts showTimeUp only on the first frame the timer is at or below zero.
	/// </summary>
	private bool isTimeUp = false;
	
	public GameObject timeAttackMenuObj;
	public GameObject enlessModeMenuObj;
	public GameObject toturialMenuObj;
	public GameObject tiltControl;
	
	
	/// <summary>
	/// Hides the pause menu, both banners and the intro backdrop before the first frame, and hides
	/// the shared bar that OnPause shows again.
	/// </summary>
	void Start () {
		isTimeUp = false;
		GameManager.timeAttack = 30;
		Utility.SetActive(pauseObj, false);
		timeUp.renderer.enabled = false;
		bgTransform.SetActive(false);
		timeStart.renderer.enabled = false;
		// Mode 2, the tutorial per setOption, gets no Ready/Go intro.
		if (GameManager.modeGame != 2) {
			StartCoroutine(showTimeStart());
		}
		UniversalBarManager.INSTANCE.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
			// The test is <= 0, so a timer step that jumps past zero still ends the round.
			if(GameManager.timeAttack <= 0 && !isTimeUp) {
				isTimeUp = true;
				StartCoroutine(showTimeUp());
			}
		}
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (!pauseObj.activeInHierarchy) {
				OnPause();
			}
		}
	}
	
	private void OnPause(){
		TaskLoader.Instance.ShowPlacement("pause_menu");
		FlurryAgent.Instance.logEvent("Pause Menu");
		FlurryAgent.Instance.onPageView();
		
		// The event is logged before this return, so while a tutorial popup shows, a pause logs
		// it but opens no menu and leaves the music playing.
		if (TutorialManager.isShowPopUp) {
			return;
		}
		AudioManager.Instance.audioSourceBG.Stop();
		UniversalBarManager.INSTANCE.gameObject.SetActive(true);
		PlayerInfo.INSTANCE.RefreshStatusBar();
		Utility.SetActive(pauseObj, true);
		setOption();
		if (GameManager.modeGame != 2) {
			setControl();
		}
		// pauseObj is activated before this search, and FindObjectsOfType returns only active
		// objects in Unity, so objects inside the pause menu also receive OnPauseGame.
		object[] objs = FindObjectsOfType(typeof(GameObject));
		foreach (GameObject obj in objs) {
			obj.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void OnBackMenu(){
		// SetPlayAudio runs before the dialog check, so it happens even when an open dialog makes
		// the rest return.
		AudioManager.Instance.SetPlayAudio();
		if (UniversalBarManager.isShowingDialog) {
			return;
		}
		TaskLoader.Instance.ShowPlacement("main_menu");
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonCloseAudio_pop2_2);
		
		// OnResumeGame goes out before the scene load, so listeners get it while the current scene
		// still exists.
		object[] objs = FindObjectsOfType(typeof(GameObject));
		foreach (GameObject obj in objs) {
			obj.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
		}
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Undoes OnPause in reverse order: the OnResumeGame broadcast runs while pauseObj is still
	/// active so its children get it, then the menu and bar are hidden.
	/// </summary>
	private void OnResume(){
		AudioManager.Instance.SetPlayAudio();
		if (UniversalBarManager.isShowingDialog) {
			return;
		}
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
		object[] objs = FindObjectsOfType(typeof(GameObject));
		foreach (GameObject obj in objs) {
			obj.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
		}
		Utility.SetActive(pauseObj, false);
		UniversalBarManager.INSTANCE.gameObject.SetActive(false);
		PlayerInfo.INSTANCE.RefreshStatusBar();
	}
	
	private void OnRestart(){
		// A restart costs one heart and reloads MainGame; it needs no open dialog and at least one
		// heart, e.g. 3 hearts become 2. With exactly 0 hearts the heart dialog opens; with a
		// dialog open and hearts left, nothing happens.
		if (!UniversalBarManager.isShowingDialog && PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART) > 0) {
			mScript.Instance.countNormal(false);
			object[] objs = FindObjectsOfType(typeof(GameObject));
			foreach (GameObject obj in objs) {
				obj.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
			}
			PlayerInfo.INSTANCE.DecInfo(PlayerInfo.InfoType.HEART, 1, true);
			mScript.Instance.countNormal(true);
			Application.LoadLevel("MainGame");
		} else if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART) == 0) {
			UniversalBarManager.INSTANCE.ShowDialogViewWithName(true, "HeartDialogView");
		}
	}
	
	/// <summary>
	/// Called through the OnRestartGame broadcast. It resets the timer to 30 plus a bought clock
	/// bonus and replays the intro without reloading the scene.
	/// </summary>
	private void OnRestartGame(){
		isTimeUp = false;
		GameManager.timeAttack = 30;
		mScript.Instance.CheckTime();
		mScript.Instance.countTimeAttack(false);
		Utility.SetActive(pauseObj, false);
		timeUp.renderer.enabled = false;
		timeStart.renderer.enabled = false;
		// Unlike Start, this plays the intro whatever the mode.
		StartCoroutine(showTimeStart());
		mScript.Instance.countTimeAttack(true);
	}
	
	private void OnChangeControl(){
		// The click sound plays before the dialog check, so it sounds even when a dialog blocks
		// the toggle.
		AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.buttonAudio_pop1_2);
		if (UniversalBarManager.isShowingDialog) {
			return;
		}
		tk2dSprite sprControl = null;
		// Time Attack mode
		if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
			sprControl = controlSprTimeAttack;
			// Flips the saved SENSOR_CONTROL_MODE between 1 and 0 and keeps Hero.controlMode,
			// tiltControl and the "ps-controls-N" sprite in step: mode 0 shows tiltControl, mode 1
			// hides it. Any other saved value, or any mode but time attack, changes nothing.
			if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1) {
				PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE, 0, true);
				Hero.controlMode = 0;
				Utility.SetActive(tiltControl, true);
				sprControl.SetSprite("ps-controls-0");
			} else if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 0) {
				PlayerInfo.INSTANCE.SetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE, 1, true);
				Hero.controlMode = 1;
				Utility.SetActive(tiltControl, false);
				sprControl.SetSprite("ps-controls-1");
			}
		}
	}
	
	//Event
	IEnumerator showTimeUp() {
		float scale = MAX_SCALE;
		float alpha = ALPHA_MAX;
		timeUp.renderer.enabled = true;
		for (int i = 0; i < LOOP_SCALE; i ++) {
			yield return new WaitForSeconds(COMMON_DELAY);
			scale = scale + 0.1f;
			timeUp.transform.localScale = new Vector3(scale, scale, 1);
		}
		for (int i = 0; i < LOOP_ALPHA; i ++) {
			yield return new WaitForSeconds(COMMON_DELAY);
			alpha = alpha - 0.1f;
			scale = scale + 1;
			timeUp.transform.localScale = new Vector3(scale, scale, 1);
			timeUp.color = new Color(1, 1, 1, alpha);
		}
		timeUp.renderer.enabled = false;
		// isTimeUp stays set, so the animation runs once; Start and OnRestartGame clear it.
		GameManager.ShowEndGame();
	}
	
	/// <summary>
	/// Plays two banners on one sprite: "ready" over bgTransform, a one-second gap, then "go".
	/// Before "go", scale and colour are reset to 30 and fully opaque, since the first banner left
	/// them at 39 and alpha 0.5.
	/// </summary>
	IEnumerator showTimeStart() {
		float scale = MAX_SCALE;
		float alpha = ALPHA_MAX;
		timeStart.SetSprite(READY_SPRIRE_NAME);
		timeStart.renderer.enabled = true;
		bgTransform.SetActive(true);
		for (int i = 0; i < LOOP_SCALE; i ++) {
			yield return new WaitForSeconds(COMMON_DELAY);
			scale = scale + 0.1f;
			timeStart.transform.localScale = new Vector3(scale, scale, 1);
		}
		for (int i = 0; i < LOOP_ALPHA; i ++) {
			yield return new WaitForSeconds(COMMON_DELAY);
			alpha = alpha - 0.1f;
			scale = scale + 1;
			timeStart.transform.localScale = new Vector3(scale, scale, 1);
			timeStart.color = new Color(1, 1, 1, alpha);
		}
		timeStart.renderer.enabled = false;
		bgTransform.SetActive(false);
		yield return new WaitForSeconds(1);
		timeStart.SetSprite(GO_SPRIRE_NAME);
		float goScale = MAX_SCALE;
		timeStart.transform.localScale = new Vector3(goScale, goScale, 1);
		float goAlpha = ALPHA_MAX;
		timeStart.renderer.enabled = true;
		timeStart.color = new Color(1, 1, 1, goAlpha);
		for (int i = 0; i < LOOP_SCALE; i ++) {
			yield return new WaitForSeconds(COMMON_DELAY);
			goScale = goScale + 0.1f;
			timeStart.transform.localScale = new Vector3(goScale, goScale, 1);
		}
		for (int i = 0; i < LOOP_ALPHA; i ++) {
			yield return new WaitForSeconds(COMMON_DELAY);
			goAlpha = goAlpha - 0.1f;
			goScale = goScale + 1;
			timeStart.transform.localScale = new Vector3(goScale, goScale, 1);
			timeStart.color = new Color(1, 1, 1, goAlpha);
		}
		timeStart.renderer.enabled = false;
	}
	
	/// <summary>
	/// Each branch shows one submenu and hides the other two; a mode matching no branch leaves them
	/// as they were.
	/// </summary>
	private void setOption(){
		// Enless Mode
		if (GameManager.modeGame == 1) {
			Utility.SetActive(timeAttackMenuObj, false);
			Utility.SetActive(toturialMenuObj, false);
			Utility.SetActive(enlessModeMenuObj, true);
		} else if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {//	 Time Attack Mode
			Utility.SetActive(timeAttackMenuObj, true);
			Utility.SetActive(toturialMenuObj, false);
			Utility.SetActive(enlessModeMenuObj, false);
		} else if (GameManager.modeGame == 2) {//TutorialManager Mode
			Utility.SetActive(timeAttackMenuObj, false);
			Utility.SetActive(enlessModeMenuObj, false);
			Utility.SetActive(toturialMenuObj, true);
		}
	}
	
	/// <summary>
	/// Only matches the sprite to the saved mode; unlike OnChangeControl it changes neither the
	/// saved value nor tiltControl.
	/// </summary>
	private void setControl(){
		tk2dSprite sprControl = null;
		// Time Attack mode
		if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
			sprControl = controlSprTimeAttack;
	
			if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 1) {
				sprControl.SetSprite("ps-controls-1");
			} else if (PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SENSOR_CONTROL_MODE) == 0) {
				sprControl.SetSprite("ps-controls-0");
			}
		}
	}
	
	
	/// <summary>
	/// Unity passes false when the app returns to the foreground, so coming back opens the pause
	/// menu unless it already shows.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus && !pauseObj.activeInHierarchy) {
			OnPause();
		}
	}
}
