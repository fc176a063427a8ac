/*
 * Plays the assigned AudioSource when playMusic is set, and stops it unconditionally.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	
	
	public GameManager gameManager;
	public bool playMusic;
	
	public AudioSource player;
	
	public void ResetToStart ()
	{
		if (playMusic) {
			player.Play ();
		}
	}
	
	public void StopMusic ()
	{
		player.Stop ();
	}
}
