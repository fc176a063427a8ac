/*
 * Plays the game's background music and sound effects through six AudioSource components and audio
 * clips assigned in the inspector. Music and effect playback are each checked against the player's
 * saved music or sound setting, read from PlayerInfo. Awake publishes the component through the
 * static Instance, and Start then starts or stops the background music to match the saved setting.
 * Callers pass one of the clip fields into a play method. StopMusicsAndSounds silences every
 * source at once.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	/// <summary>
	/// audioSource1 to audioSource3 each keep their own pitch, so effects at different pitches can
	/// overlap without changing each other; audioSourceScore holds a single clip that can be
	/// replaced or stopped.
	/// </summary>
	public AudioSource audioSourceSound, audioSourceBG, audioSource1, audioSource2, audioSource3, audioSourceScore;

	public AudioClip fireTongeAudio_stretch1;
	public AudioClip hitCandyAudio_candy_success;
	public AudioClip countdown_finished;
	public AudioClip chewAudio_chew_1;
	public AudioClip dieAudio_die_2;
	public AudioClip endEspecialAudio_powerup_end;
	public AudioClip powerup_loop;
	public AudioClip beginEspecialAudio_powerup_begin;
	public AudioClip obstacles_piranha;
	public AudioClip rockAudio_obstacles_rock;
	public AudioClip levelUpAudio_levelup;
	public AudioClip mainAudio_MarchingBandFunH;
	public AudioClip menuAudio_ambient1;
	public AudioClip specialAudio_NeedForSpeedShotH;
	public AudioClip moveAudio_move0;
	public AudioClip scoreAudio_count_score_animate;
	public AudioClip buttonAudio_pop1_2;
	public AudioClip buttonCloseAudio_pop2_2;
	public AudioClip coin_blast_1;
	public AudioClip wink_2;
	public AudioClip success;
	public AudioClip piranha_attack;
	public AudioClip coin_drop;
	public AudioClip notification;
	
	/// <summary>
	/// Set in Awake, so Instance is null before then, and the last instance to wake replaces any
	/// earlier one.
	/// </summary>
	static AudioManager _instance;
	
	public static AudioManager Instance {
		get {
			return _instance;
		}
	}
	
	void Awake ()
	{
	    _instance = this;
	}

	void Start () {
		SetPlayAudio();
	}

	/// <summary>
	/// Can be called again after the music setting changes to apply it; it does nothing when no
	/// background source is assigned.
	/// </summary>
	public void SetPlayAudio()
	{
		if(audioSourceBG)
		{
			if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.MUSIC_STATE) == (int)PlayerInfo.SoundState.SOUND_STATE_ON)
			{
				audioSourceBG.Play();
			}
			else
			{
				audioSourceBG.Stop();
			}
		}
	}

	/// <summary>
	/// The sound setting is read on every call, so turning sound off takes effect for the next
	/// effect played.
	/// </summary>
	public void PlayOneShotWithClip(AudioClip audioClip)
	{
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == (int)PlayerInfo.SoundState.SOUND_STATE_ON)
		{
			audioSourceSound.PlayOneShot(audioClip);
		}
	}

	/// <summary>
	/// The pitch stays set on audioSource1 after this call, and later plays on that source use it
	/// until it is set again.
	/// </summary>
	public void PlayOneShotWithClip1(AudioClip audioClip,float pitch)
	{
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == (int)PlayerInfo.SoundState.SOUND_STATE_ON)
		{
			audioSource1.pitch = pitch;
			audioSource1.PlayOneShot(audioClip);
		}
	}

	public void PlayOneShotWithClip2(AudioClip audioClip,float pitch)
	{
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == (int)PlayerInfo.SoundState.SOUND_STATE_ON)
		{
			audioSource2.pitch = pitch;
			audioSource2.PlayOneShot(audioClip);
		}
	}

	public void PlayOneShotWithClip3(AudioClip audioClip,float pitch)
	{
		if(PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.SOUND_STATE) == (int)PlayerInfo.SoundState.SOUND_STATE_ON)
		{
			audioSource3.pitch = pitch;
			audioSource3.PlayOneShot(audioClip);
		}
	}

	/// <summary>
	/// Unlike the one-shot methods, this ignores the sound setting and replaces whatever clip the
	/// score source had.
	/// </summary>
	public void SetAndPlayClip(AudioClip audioClip)
	{
		audioSourceScore.clip = audioClip;
		audioSourceScore.Play();
	}

	public void StopAudio()
	{
		audioSourceScore.Stop();
	}

	/// <summary>
	/// Skips unassigned sources and sources that are already silent.
	/// </summary>
	private void StopAudioSource(AudioSource audioSource)
	{
		if(audioSource != null && audioSource.isPlaying)
		{
			audioSource.Stop();
		}
	}

	/// <summary>
	/// Background music is restarted only through SetPlayAudio, so it stays off after this call
	/// until that method runs.
	/// </summary>
	public void StopMusicsAndSounds()
	{
		StopAudioSource(audioSourceBG);
		StopAudioSource(audioSource1);
		StopAudioSource(audioSource2);
		StopAudioSource(audioSource3);
		StopAudioSource(audioSourceScore);
		StopAudioSource(audioSourceSound);
	}
}
