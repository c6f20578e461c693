using UnityEngine;

/// <summary>
/// The player's steering input: the device tilt, or the left and right buttons when steering with
/// buttons.
/// </summary>
public class GyroControl
{
    static GyroControl instance;

    public static GyroControl Instance
    {
        get
        {
            if (instance == null)
                instance = new GyroControl();
            return instance;
        }
    }

    float tiltLimit = 1;

    public float rawX { get { return Input.acceleration.x; } }

    /// <summary>
    /// Tilt is clamped to the limit, so tilting further adds nothing, and scaled by twice the
    /// sensitivity: at sensitivity 0.5 a tilt of the limit gives full lock.
    /// </summary>
    public float currentInput
    {
        get
        {
            if (!Options.SteeringWithTilt)
                return ControlButtons.instance.Steer;

            float tilt = Mathf.Clamp(rawX, -tiltLimit, tiltLimit) / tiltLimit;
            return Mathf.Clamp(tilt * Options.GyroSensitivity * 2, -1, 1);
        }
    }

    public void StartGyro()
    {
        tiltLimit = DataManager.Instance.carDataManager.defaultGyroLimit;
    }
}
