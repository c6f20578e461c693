/*
 * Reads keyboard or joystick axes into the car controls for manual driving, with nitro toggled on
 * key press.
 */
using UnityEngine;

public class EditorCarController : CarController
{
	bool nitroStopped;

	// Use this for initialization
	void Start () 
	{
	}

	void Update()
	{
		steer = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);

		// One axis feeds two controls: 0.7 gives throttle 0.7 and brake 0, while -0.4 gives
		// throttle 0 and brake 0.4.
		float axis = Input.GetAxis("Vertical");
		if (axis >= 0)
			throttle = axis;
		else
			throttle = 0;

		if (axis < 0)
			brake = Mathf.Abs(axis);
		else
			brake = 0;

		drift = Input.GetKey(KeyCode.Space);
		// GetKeyDown fires only on the press frame, so holding the key does not flicker nitro on
		// and off.
		if(Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.Joystick1Button9))
			nitro = !nitro;
	}
}
