using UnityEngine;

/// <summary>
/// Base for behaviours whose per-frame work stops while the game is paused; GameState broadcasts
/// OnPauseGame and OnResumeGame.
/// </summary>
public class GamePause : MonoBehaviour
{
	protected bool mIsGamePaused = false;

	void Update()
	{
		if (!mIsGamePaused)
		{
			OnUpdate();
		}
	}

	protected virtual void OnUpdate()
	{
	}

	void OnPauseGame()
	{
		mIsGamePaused = true;
	}

	void OnResumeGame()
	{
		mIsGamePaused = false;
	}
}
