using UnityEngine;
using System.Collections.Generic;

public class SoundFXManager : MonoBehaviour
{
	private Dictionary<string, AudioSource>	_soundDictionary;
    
	void Awake ()
	{
		// Store all soundFX in a dictionary for easy calling
		_soundDictionary = new Dictionary<string, AudioSource> ();
		// Sounds are keyed by clip name. Two children with the same clip make Add throw, and a
		// source with no clip throws on clip.name.
		AudioSource[] audioSources = gameObject.GetComponentsInChildren<AudioSource> ();
		foreach (AudioSource source in audioSources) {
			_soundDictionary.Add (source.clip.name, source);
		}
	}
	
	// Call and play this sound
	public void Play (string soundName)
	{
		// An unknown name is ignored without error.
		if (_soundDictionary.ContainsKey (soundName)) {
			_soundDictionary [soundName].Play ();
		}
	}
	
	// Call and play this sound, at a random pitch between min and max params
	public void Play (string soundName, float minPitch, float maxPitch)
	{
		if (_soundDictionary.ContainsKey (soundName)) {
			// The float Range includes both ends. The new pitch stays on the source for later
			// Play(name) calls.
			_soundDictionary [soundName].pitch = Random.Range (minPitch, maxPitch);
			_soundDictionary [soundName].Play ();
		}
	}
}
