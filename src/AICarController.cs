/*
 * Feeds a car's controls from an AICar component attached to the same object, copying its steer,
 * throttle, brake and drift outputs each frame with nitro held on; Remove destroys that AICar
 * together with this controller.
 */
using UnityEngine;

public class AICarController : CarController
{
	AICar ai;
	
	bool previousNitro;

	void Awake()
	{
		ai = gameObject.GetOrAddComponent<AICar>();
	}

	public override void Remove()
	{
		Destroy(ai);
		Destroy(this);
	}
	
	void Update() 
	{
		steer = ai.outputSteer;
		throttle = ai.outputThrottle;
		brake = ai.outputBrake;
		drift = ai.outputDrift;
		nitro = true;

		// On a frame where nitro goes from on to off, the brake is forced fully on, overriding the
		// AI output for that frame.
		if(previousNitro && !nitro)
		{
			brake = 1;
		}

		previousNitro = nitro;
	}
}
