using UnityEngine;

public class HitProgressBar : MonoBehaviour {	
	public static bool isHitProgress = false;	
	
	private const string progressBarTag = "ProgressBar";
	// Use this for initialization
	void Start () {		
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Sets a static flag that Life.Update reads and clears, so several hits before that frame
	/// count once.
	/// </summary>
	void OnTriggerEnter (Collider obj) {
		if(obj.gameObject.tag == progressBarTag) {
			isHitProgress = true;	
			Debug.Log("hit progress");
		}
	}	
}
