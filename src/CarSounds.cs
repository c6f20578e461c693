/*
 * Drives a car's engine, idle, brake, skid, crash and nitro sounds from its controller and
 * drivetrain, which it finds on the parent transform. Engine sounds start 2 s after Start. Pausing
 * and resuming follow the static race events, which OnDestroy unsubscribes so destroyed instances
 * are not called.
 */
using UnityEngine;

public class CarSounds : MonoBehaviour
{
	public CarSoundSource engineSource;
	public CarSoundSource engineIdleSource;

	public CarSoundSource brakeSource;

	public CarSoundSource skidSource;
	float skidVolume;

	public CarSoundSource crashHighSource;
	public CarSoundSource crashLowSource;
	float volumeFactor;

	Drivetrain drivetrain;
	CarController carController;

	public CarNitroSoundSource nitroSource;

	Transform parent;

	public float engineThrottlePitchFactor = 1;
	public float engineNoThrottlePitchFactor = 1;

	#region Monobehaviour

	void Start()
	{
		parent = transform.parent;

		carController = parent.GetComponent<CarController>();
		drivetrain = parent.GetComponent<Drivetrain>();

		if (!drivetrain)
			enabled = false;

		SetSkidVolume(0);
		// The skid loop plays from the start at zero volume; only skidVolume decides whether it is
		// heard.
		skidSource.Play();

		this.Invoke(StartEngine, 2.0f);

		// Events
		GameController.RaceResumedEvent += Resumed;
		GameController.RacePausedEvent += Paused;
	}

	void StartEngine()
	{
		engineSource.Play();
		engineIdleSource.Play();
	}

	/// <summary>
	/// Values up to 0.2 are silent, and the range 0.2 to 1 maps to 0 to 1, so 0.6 gives 0.5.
	/// </summary>
	public void SetSkidVolume(float volume)
	{
		skidVolume = (volume > 0.2f ? (volume - 0.2f) / 0.8f : 0);
	}

	void Update()
	{
		if (!carController)
			carController = parent.GetComponent<CarController>();

		// Velocity factor (car speed)
		float velocityFactor = Mathf.Abs(drivetrain.GetVeloFactor());

		// The two pieces meet at 0.75, where both give 0.25. A velocity factor of 1 gives 1, so
		// most of the rise happens at the top of the speed range.
		if (velocityFactor <= 0.75f)
			velocityFactor /= 3.0f;
		else
			velocityFactor = 3 * velocityFactor - 2;

		// Maps the curved speed onto 0.25 to 1, so a stopped car still gives a quarter volume.
		float factor = Mathf.Abs(velocityFactor) * 0.75f + 0.25f;

		// Ranges from -1 (full brake) to 1 (full throttle); idle volume grows as it drops.
		float throttle = (carController.throttle - carController.brake);

		// Brake
		brakeSource.Volume = Mathf.Clamp01(carController.brake * factor * 0.1f);

		// Engine standard
		engineSource.Volume = Mathf.Clamp01(throttle * factor + 0.2f * factor);
		// With pitch factor 1 at full speed, the pitch is 1.6 / 1.3, about 1.23; at standstill it
		// is 0.85 / 1.3, about 0.65.
		engineSource.Pitch = (0.6f + engineThrottlePitchFactor * factor) / 1.3f;

		// Engine idle
		engineIdleSource.Volume = Mathf.Clamp01((1 - throttle) * factor);
		engineIdleSource.Pitch = (0.6f + engineNoThrottlePitchFactor * factor) / 1.3f;

		// Skid
		skidSource.Volume = skidVolume * factor;
	}
	#endregion

	#region Public Methods

	public void Crash(Collision collInfo)
	{
		volumeFactor = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.1f);
		// Scales by how head-on the impact is: velocity along the contact normal keeps full
		// volume, while a grazing hit approaches 0.
		volumeFactor *= Mathf.Clamp01(Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
		volumeFactor = Mathf.Clamp01(volumeFactor);

		// A loud hit while the high crash is still playing falls through to the low crash sound.
		if (volumeFactor > 0.9f && !crashHighSource.IsPlaying)
		{
			crashHighSource.Volume = volumeFactor;
			crashHighSource.Play();
		}
		else if (!crashLowSource.IsPlaying)
		{
			crashLowSource.Volume = volumeFactor;
			crashLowSource.Play();
		}
	}

	public void Scrape(Collision collInfo)
	{
	}

	public void StopScrape()
	{
	}

	public void StartNitro()
	{
		nitroSource.StartNitro();
	}

	public void StopNitro()
	{
		nitroSource.StopNitro();
	}

	/// <summary>
	/// The reverse weighting of Crash: 1 - |dot| makes grazing contacts loudest. With no contacts,
	/// d stays 0 and the result is 0.
	/// </summary>
	float SetScrapeNoiseVolume(Collision collInfo, float factor = 1)
	{
		float v = collInfo.relativeVelocity.magnitude / factor;
		float d = 0;

		if(collInfo.contacts.Length > 0)
			d = 1 - Mathf.Abs(Vector3.Dot(collInfo.contacts[0].normal, collInfo.relativeVelocity.normalized));

		return Mathf.Clamp01(v * d);
	}

	void Paused()
	{
		engineSource.Pause();
		engineIdleSource.Pause();

		brakeSource.Pause();
		skidSource.Pause();

		crashHighSource.Pause();
		crashLowSource.Pause();

		nitroSource.Pause();
	}

	void Resumed()
	{
		engineSource.Resume();
		engineIdleSource.Resume();

		brakeSource.Resume();
		skidSource.Resume();

		crashHighSource.Resume();
		crashLowSource.Resume();

		nitroSource.Resume();
	}

	void OnDestroy()
	{
		// Events
		GameController.RaceResumedEvent -= Resumed;
		GameController.RacePausedEvent -= Paused;
	}

	#endregion
}
