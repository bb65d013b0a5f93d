using UnityEngine;

/// <summary>
/// Plays the clips under Resources/Sounds: one-shot sounds, music, the vehicle and booster loop and
/// the running loop, each on its own source.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource soundSource;
	public AudioSource musicSource;
	public AudioSource vehicleSource;
	public AudioSource runSource;

	void Awake()
	{
		soundSource = SourceOrNew(soundSource);
		musicSource = SourceOrNew(musicSource);
		vehicleSource = SourceOrNew(vehicleSource);
		runSource = SourceOrNew(runSource);
		vehicleSource.loop = true;
		runSource.loop = true;
		runSource.clip = Clip("RUN");
		musicSource.loop = true;
		musicSource.clip = Clip("MUSIC");
		// The saved settings decide what starts muted.
		SetSoundMute(!UserPrefs.isSound);
		musicSource.mute = !UserPrefs.isMusic;
		musicSource.Play();
	}

	AudioSource SourceOrNew(AudioSource source)
	{
		return source != null ? source : gameObject.AddComponent<AudioSource>();
	}

	AudioClip Clip(string clipName)
	{
		return Resources.Load<AudioClip>("Sounds/" + clipName);
	}

	public void PlaySound(GameManager.SoundState state)
	{
		soundSource.PlayOneShot(Clip(state.ToString()));
	}

	public void PlayVehicleAndBoosterSounds(GameManager.SoundState state)
	{
		vehicleSource.clip = Clip(state.ToString());
		vehicleSource.Play();
	}

	public void StopPlayingVehicleSource()
	{
		vehicleSource.Stop();
	}

	/// <summary>
	/// Starts the running loop unless it already plays.
	/// </summary>
	public void PlayRunSound()
	{
		if (!runSource.isPlaying)
		{
			runSource.Play();
		}
	}

	public void stopRunSound()
	{
		runSource.Stop();
	}

	public void MuteSound()
	{
		SetSoundMute(true);
	}

	public void UnMuteSound()
	{
		SetSoundMute(false);
	}

	void SetSoundMute(bool mute)
	{
		soundSource.mute = mute;
		vehicleSource.mute = mute;
		runSource.mute = mute;
	}

	public void MuteMusic()
	{
		musicSource.mute = true;
	}

	public void UnMuteMusic()
	{
		musicSource.mute = false;
	}
}
