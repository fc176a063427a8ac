/*
 * A MonoBehaviour whose Start, Update and changeState bodies are all empty.
 */
using UnityEngine;

public class Close : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void changeState(){
	}
}
