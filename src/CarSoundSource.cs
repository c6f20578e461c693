using UnityEngine;

public class CarSoundSource : MonoBehaviour
{
	public AudioSource source;

	float baseVolume = 1.0f;
	float volume = 1.0f;

	bool isPaused;

	#region Monobehaviour
	void Awake()
	{
		if (source == null)
			source = GetComponent<AudioSource>();

		// The inspector volume becomes the ceiling that every later Volume set scales.
		baseVolume = source.volume;
	}
	#endregion

	#region Properties
	public float Volume
	{
		get { return volume; }
		// The value is scaled by the base volume and the global option, then clamped. The getter
		// returns the value as set, so feeding it back into the setter keeps the same loudness.
		set { volume = value; source.volume = Mathf.Clamp01(baseVolume * value * Options.SoundVolume); }
	}

	public bool Looping
	{
		get { return source.loop; }
		set { source.loop = value; }
	}

	public float Pitch
	{
		get { return source.pitch; }
		set { source.pitch = value; }
	}

	public bool IsPlaying
	{
		get { return source.isPlaying; }
	}

	public float ClipLength
	{
		get { return source.clip.length; }
	}
	#endregion

	#region Public Methods

	public void Play()
	{
		source.Play();
		isPaused = false;
	}

	public void Pause()
	{
		// The source is remembered as paused only if it was playing, so Resume does not start a
		// sound that was silent.
		isPaused = source.isPlaying;
		source.Pause();
	}

	public void Resume()
	{
		if(isPaused)
			source.Play();
	}

	public void Stop()
	{
		source.Stop();
	}

	#endregion
}
