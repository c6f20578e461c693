/*
 * Sequences the start, looping idle and end nitro sounds with overlapping fades. StartNitro fades
 * in the start clip and schedules the idle clip to fade in 1.5 s before the start clip ends, and
 * the start clip to fade out 0.5 s before its end. With a 4 s clip, idle rises at 2.5 s and start
 * fades at 3.5 s. StopNitro cancels pending steps.
 */
using UnityEngine;

public class CarNitroSoundSource : MonoBehaviour 
{
	public CarSoundFadingSource start;
	public CarSoundFadingSource idle;
	public CarSoundFadingSource end;

	float currentIdleTime;
	float currentFadeTime;
	bool isStarted;

	public bool debugStart;

	#region Public Methods
	public void StartNitro()
	{
		// Zeroing the volumes first makes each FadePlay begin from silence, since the fade starts
		// from the current Volume.
		start.Volume = 0;
		idle.Volume = 0;
		end.Volume = 0;

		start.FadePlay();

		CancelInvoke();
		this.Invoke(FadeOutStart, start.ClipLength - 0.5f);
		this.Invoke(FadeInIdle, start.ClipLength - 1.5f);
	}

	void FadeOutStart()
	{
		start.FadeStop();
	}

	void FadeInIdle()
	{
		idle.FadePlay();
	}

	void FadeOutIdle()
	{
		idle.FadeStop();
	}

	void FadeInEnd()
	{
		end.FadePlay();
	}
	
	public void StopNitro()
	{
		CancelInvoke();

		if (start.IsPlaying)
			start.FadeStop();

		if (idle.IsPlaying)
			this.Invoke(FadeOutIdle, 1.0f);

		FadeInEnd();
	}

	public void Pause()
	{
		start.Pause();
		idle.Pause();
		end.Pause();
	}

	public void Resume()
	{
		start.Resume();
		idle.Resume();
		end.Resume();
	}
	#endregion
}
