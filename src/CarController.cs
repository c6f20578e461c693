/*
 * Base input holder for steer, throttle, brake, drift and nitro, whose fields subclasses fill each
 * frame and which other car components read.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	public float steer;
	public float throttle;
	public float brake;
	public bool drift;
	public bool nitro;

	public bool IsBraking
	{
		get { return brake > 0.01f; }
	}

	// The bool that is used for discerning between AI and player controller
	protected bool canBrake = true;
	public bool aiCar = true;

	/// <summary>
	/// Disabling also zeroes every input, so no throttle or nitro left over from the last frame
	/// stays applied while Update is off.
	/// </summary>
	public virtual void Toggle(bool enable)
	{
		enabled = enable;

		if (!enable)
		{
			steer = 0;
			throttle = 0;
			brake = 0;
			drift = false;
			nitro = false;
		}
	}

	public virtual void ResetNitro()
	{
		nitro = false;
	}

	public virtual void Remove()
	{
		Destroy(this);
	}

	public virtual string GetDebugString()
	{
		return string.Empty;
	}
}
