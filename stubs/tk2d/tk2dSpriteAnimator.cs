// Stand-in for 2D Toolkit's sprite animator (tk2dSpriteAnimator): the clip it plays, by name, and
// whether it is paused. No frames advance. It carries a Renderer, which Spider shows and hides.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>The clip last played, or null before any.</summary>
	public string playing;
	public bool paused;

	public void Play(string clipName)
	{
		playing = clipName;
		paused = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}
}
