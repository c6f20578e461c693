/*
 * Adds timed linear fades to a sound source. FadePlay and FadeStop record the current Volume and
 * enable the component. Update changes the volume until the timer runs out, then disables itself,
 * and stops the sound if it was fading out.
 */
using UnityEngine;

public class CarSoundFadingSource : CarSoundSource 
{
	void Update()
	{
		if(state == State.FadingIn)
		{
			currentFade -= Time.deltaTime;
			// Rises from fadeStartVolume to 1. With start 0.2 and fadeInTime 1, halfway through
			// (currentFade 0.5) the volume is 0.5 * 0.8 + 0.2 = 0.6.
			Volume = (1 - currentFade / fadeInTime) * (1 - fadeStartVolume) + fadeStartVolume;

			if(currentFade <= 0)
			{
				currentFade = 0;
				FadeFinished();
			}
		}
		else if(state == State.FadingOut)
		{
			currentFade -= Time.deltaTime;
			// Falls linearly from fadeStartVolume to 0; the source keeps playing until
			// FadeFinished stops it.
			Volume = fadeStartVolume - (1 - currentFade / fadeOutTime) * fadeStartVolume;

			if (currentFade <= 0)
			{
				currentFade = 0;
				FadeFinished();
			}
		}
		else
			FadeFinished();
	}

	void FadeFinished()
	{
		enabled = false;
		if (state == State.FadingOut)
			Stop();
		state = State.Ready;
	}

	enum State { Ready, FadingIn, FadingOut }

	State state;

	float fadeStartVolume;
	float currentFade;
	float currentVolumeFactor;

	public float fadeInTime = 1.0f;
	public float fadeOutTime = 1.0f;

	public void FadePlay()
	{
		fadeStartVolume = Volume;

		state = State.FadingIn;
		currentFade = fadeInTime;
		Play();

		enabled = true;
	}

	public void FadeStop()
	{
		fadeStartVolume = Volume;

		state = State.FadingOut;
		currentFade = fadeOutTime;

		enabled = true;
	}
}
