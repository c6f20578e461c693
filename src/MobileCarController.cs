/*
 * Drives the car from mobile input. Steering comes from the gyro through the getSteer delegate,
 * the throttle is held at full, and brake, drift and nitro are read from the on-screen buttons.
 * Start must run before Update, because Update calls the delegate that Start assigns.
 */
using UnityEngine;

public class MobileCarController : CarController
{
	GyroControl gyro;
	ControlButtons buttons;

	private float deadzone = 0.0f;
	private System.Action getSteer;
	private float steeringDampenThreshold;
	private float steeringDampenFactor;

	void Start()
	{
		gyro = GyroControl.Instance;
		gyro.StartGyro();
		steeringDampenFactor = DataManager.Instance.carDataManager.steeringDampenFactor;
		steeringDampenThreshold = DataManager.Instance.carDataManager.steeringDampenThreshold;
		buttons = ControlButtons.instance;
		getSteer = GetSteerFromGyro;
	}

	void GetSteerFromGyro()
	{
		steer = gyro.currentInput;
		// Inputs inside the deadzone become 0, and the rest are rescaled; for example, with a
		// deadzone of 0.2, an input of 0.6 becomes 0.75.
		if (Mathf.Abs(steer) < deadzone)
			steer = 0;
		else
			steer = steer /= (1f - deadzone);

		// Past the threshold the slope drops to the dampen factor, and the curve stays continuous
		// at the threshold: with threshold 0.5 and factor 0.5, a steer of 0.9 becomes 0.7.
		if (Mathf.Abs(steer) > steeringDampenThreshold)
			steer = steer * steeringDampenFactor + Mathf.Sign(steer) * steeringDampenThreshold * (1f - steeringDampenFactor);
	}

	void GetSteerFromButtons()
	{
	}

	void Update()
	{
		getSteer();
		throttle = 1;
		brake = buttons.Brake ? 1 : 0;

		drift = buttons.Drift;
		nitro = buttons.Nitro;
	}

	public override void ResetNitro() {
		base.ResetNitro();
		// The on-screen buttons are reset together with the base nitro state.
		buttons.Reset();
	}

	public override string GetDebugString()
	{
		// The output has the raw gyro X value on one line and the processed input on the next,
		// both to two decimals.
		string debugText = gyro.rawX.ToString ("f2");
		debugText += "\n";
		debugText += gyro.currentInput.ToString ("f2");

		return debugText;
	}
}
