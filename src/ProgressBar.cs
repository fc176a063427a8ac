/*
 * Drives two bars drawn through tk2d cameras whose viewport width follows a value. In time-attack
 * mode the value chases GameManager.timeAttack up to a cap of 30; in double mode it chases
 * currentExperience up to maxExperience. The white bar eases at 1.2 and the full bar at 0.8 toward
 * the same target, so white leads. Start finds the cameras by tag, hides the moving bars in single
 * mode and zeroes both values. Update eases the values, and setViewPortCamera turns each into a
 * pixel width.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
	public tk2dSprite emptyProgressBar;
	public tk2dSprite fullProgressBar;
	public tk2dSprite whiteProgressBar;
	public tk2dCamera emptyProgressBarCamera;
	public tk2dCamera fullprogressBarCamera;
	public tk2dCamera whiteProgressBarCamera;	
	private float fullCurrentValue;
	private float whiteCurrentValue;
	private float fullSpeed;
	private float whiteSpeed;
	private const int DELAY_LENGHT = 20;
	private const float FULL_SPEED_MAX = 0.8f;
	private const float WHITE_SPEED_MAX = 1.2f;
	
	// Use this for initialization
	void Start () {
		// Each tag must exist in the scene at Start, because FindGameObjectWithTag returns null
		// otherwise. These lookups overwrite any cameras assigned in the inspector.
		emptyProgressBarCamera = GameObject.FindGameObjectWithTag("EmptyProgressBarCamera").GetComponent<tk2dCamera>();
		fullprogressBarCamera = GameObject.FindGameObjectWithTag("FullProgressBarCamera").GetComponent<tk2dCamera>();
		whiteProgressBarCamera = GameObject.FindGameObjectWithTag("WhiteProgressBarCamera").GetComponent<tk2dCamera>();
		
		// Single mode keeps only the empty bar. Update has no single-mode case, so nothing else
		// changes there.
		if(GameManager.modeGame == GameManager.GAME_MODE_SINGLE) {
			fullprogressBarCamera.gameObject.SetActive(false);
			whiteProgressBarCamera.gameObject.SetActive(false);
			fullProgressBar.gameObject.SetActive(false);
			whiteProgressBar.gameObject.SetActive(false);
		}
		
		fullCurrentValue = 0.0f;
		whiteCurrentValue = 0.0f;
		
		fullSpeed = FULL_SPEED_MAX;
		whiteSpeed = WHITE_SPEED_MAX;
	}
	
	// Update is called once per frame
	void Update () {
		switch(GameManager.modeGame) {
			case GameManager.GAME_MODE_TIME_ATTACK:
				if(fullCurrentValue < 30) {
					// Exponential ease: each frame closes deltaTime × speed of the gap. For
					// example, target 20, value 10, deltaTime 0.02 and speed 0.8 add 0.16, giving
					// 10.16. Updates stop only once the value reaches 30; below that, a falling
					// target pulls it back down.
					fullCurrentValue += (GameManager.timeAttack - fullCurrentValue) * Time.deltaTime * fullSpeed;
					setViewPortCamera(fullprogressBarCamera, fullCurrentValue);
				}
				if(whiteCurrentValue < 30) {
					whiteCurrentValue += (GameManager.timeAttack - whiteCurrentValue) * Time.deltaTime * whiteSpeed;	
					setViewPortCamera(whiteProgressBarCamera, whiteCurrentValue);
				}
				break;
			case GameManager.GAME_MODE_DOUBLE:
				// Same easing toward currentExperience, with maxExperience as the stopping point.
				if(fullCurrentValue < GameManager.maxExperience) {
					fullCurrentValue += (GameManager.currentExperience - fullCurrentValue) * Time.deltaTime * fullSpeed;
					setViewPortCamera(fullprogressBarCamera, fullCurrentValue);
				}
				if(whiteCurrentValue < GameManager.maxExperience) {
					whiteCurrentValue += (GameManager.currentExperience - whiteCurrentValue) * Time.deltaTime * whiteSpeed;	
					setViewPortCamera(whiteProgressBarCamera, whiteCurrentValue);
				}
				break;
		}
	}
	
	/// <summary>
	/// Turns a bar value into a viewport width: 1 + value × reference width / max, with the left
	/// inset and reference width chosen by Screen.width. For example, at 1280×720 a value of 15 out
	/// of 30 gives 1 + 15 × 42.67 ≈ 641 px, starting at x 120.
	/// </summary>
	void setViewPortCamera(tk2dCamera pCamera, float pValue) {
		// Update calls this only in the two modes checked below, so one branch always sets
		// maxValue.
		float maxValue = 0;
		
		if(GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK) {
			maxValue = 30;
		} else if(GameManager.modeGame == GameManager.GAME_MODE_DOUBLE) {
			maxValue = GameManager.maxExperience;
		}
		
		// For the listed widths, negative values leave the viewport unchanged. Widths 800 and 854
		// both use 800 as the reference.
		if(pValue >= 0) {
			if(Screen.width == 1280) {
				if(Screen.height == 720) {
					pCamera.viewportRegion.Set(120, 0, 1 + pValue * (1280 / maxValue), Screen.height);
				} else{
					pCamera.viewportRegion.Set(130, 0, 1 + pValue * (1280 / maxValue), Screen.height);
				}
			} if(Screen.width == 1024) {
				pCamera.viewportRegion.Set(100, 0, 1 + pValue * (1024 / maxValue), Screen.height);
			}if(Screen.width == 800 || Screen.width == 854) {
				pCamera.viewportRegion.Set(80, 0, 1 + pValue * (800 / maxValue), Screen.height);
			} 
		} 
		
		// This check sits outside the pValue guard, so widths above 1280 are set for any sign,
		// using a 1920 reference and a fixed height of 1080.
		if(Screen.width > 1280) {
			pCamera.viewportRegion.Set(80, 0, 1 + pValue * (1920 / maxValue), 1080);
		}
	}
	
	/// <summary>
	/// Sets the empty bar's viewport to 1920×1080 at x 100, then scales and moves the sprites by
	/// screen width. The position changes are relative, so every call shifts the sprites again.
	/// </summary>
	void fixCamera() {
		emptyProgressBarCamera.viewportRegion.Set(100, 0, 1920, 1080);
		if(Screen.width == 1280) {
			if(Screen.height == 720) {
				// At 1280×720 only the full bar is widened, and nothing moves.
				fullProgressBar.transform.localScale = new Vector3(24.5f, fullProgressBar.transform.localScale.y, fullProgressBar.transform.localScale.z);
			} else {
				fullProgressBar.transform.localScale = new Vector3(24.5f, fullProgressBar.transform.localScale.y, fullProgressBar.transform.localScale.z);
				whiteProgressBar.transform.localScale = new Vector3(24.5f, whiteProgressBar.transform.localScale.y, whiteProgressBar.transform.localScale.z);
				fullProgressBar.transform.localPosition = new Vector3(fullProgressBar.transform.localPosition.x  + 40, fullProgressBar.transform.localPosition.y + 5, fullProgressBar.transform.localPosition.z);
				whiteProgressBar.transform.localPosition = new Vector3(whiteProgressBar.transform.localPosition.x  + 40, whiteProgressBar.transform.localPosition.y + 5, whiteProgressBar.transform.localPosition.z);
			}
		} if(Screen.width == 1024) {
			emptyProgressBar.transform.localPosition = new Vector3(emptyProgressBar.transform.localPosition.x, emptyProgressBar.transform.localPosition.y - 0.5f, emptyProgressBar.transform.localPosition.z);
			fullProgressBar.transform.localScale = new Vector3(20.5f, fullProgressBar.transform.localScale.y, fullProgressBar.transform.localScale.z);
			whiteProgressBar.transform.localScale = new Vector3(20.5f, whiteProgressBar.transform.localScale.y, whiteProgressBar.transform.localScale.z);
			fullProgressBar.transform.localPosition = new Vector3(fullProgressBar.transform.localPosition.x - 30, fullProgressBar.transform.localPosition.y - 5, fullProgressBar.transform.localPosition.z);
			whiteProgressBar.transform.localPosition = new Vector3(whiteProgressBar.transform.localPosition.x - 30, whiteProgressBar.transform.localPosition.y - 5, whiteProgressBar.transform.localPosition.z);
		}if(Screen.width == 800 || Screen.width == 854) {
			emptyProgressBar.transform.localPosition = new Vector3(emptyProgressBar.transform.localPosition.x, emptyProgressBar.transform.localPosition.y - 1.0f, emptyProgressBar.transform.localPosition.z);
			fullProgressBar.transform.localScale = new Vector3(19.5f, fullProgressBar.transform.localScale.y, fullProgressBar.transform.localScale.z);
			whiteProgressBar.transform.localScale = new Vector3(19.5f, whiteProgressBar.transform.localScale.y, whiteProgressBar.transform.localScale.z);
			fullProgressBar.transform.localPosition = new Vector3(fullProgressBar.transform.localPosition.x - 30, fullProgressBar.transform.localPosition.y - 10, fullProgressBar.transform.localPosition.z);
			whiteProgressBar.transform.localPosition = new Vector3(whiteProgressBar.transform.localPosition.x - 30, whiteProgressBar.transform.localPosition.y - 10, whiteProgressBar.transform.localPosition.z);
		} if(Screen.width > 1280) {			
			fullProgressBar.transform.localScale = new Vector3(40, fullProgressBar.transform.localScale.y, fullProgressBar.transform.localScale.z);
			whiteProgressBar.transform.localScale = new Vector3(40, whiteProgressBar.transform.localScale.y, whiteProgressBar.transform.localScale.z);
			fullProgressBar.transform.localPosition = new Vector3(fullProgressBar.transform.localPosition.x - 20, fullProgressBar.transform.localPosition.y + 10, fullProgressBar.transform.localPosition.z);
			whiteProgressBar.transform.localPosition = new Vector3(whiteProgressBar.transform.localPosition.x - 20, whiteProgressBar.transform.localPosition.y + 10, whiteProgressBar.transform.localPosition.z);
		}
	}
}
