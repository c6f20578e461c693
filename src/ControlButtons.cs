using UnityEngine;

/// <summary>
/// The on-screen driving buttons. Brake, drift and nitro are on while held; left and right steer
/// when the player steers with buttons instead of tilt.
/// </summary>
public class ControlButtons : MonoBehaviour
{
    public static ControlButtons instance;

    public HoldButton brakeButton;
    public HoldButton driftButton;
    public HoldButton nitroButton;
    public HoldButton leftButton;
    public HoldButton rightButton;

    public bool Brake { get { return brakeButton.held; } }
    public bool Drift { get { return driftButton.held; } }
    public bool Nitro { get { return nitroButton.held; } }

    /// <summary>
    /// -1 while only left is held, 1 while only right is held, else 0.
    /// </summary>
    public float Steer { get { return (rightButton.held ? 1 : 0) - (leftButton.held ? 1 : 0); } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        leftButton.gameObject.SetActive(!Options.SteeringWithTilt);
        rightButton.gameObject.SetActive(!Options.SteeringWithTilt);
    }

    /// <summary>
    /// Lets go of every button, so a held button must be pressed again to count.
    /// </summary>
    public void Reset()
    {
        brakeButton.held = false;
        driftButton.held = false;
        nitroButton.held = false;
        leftButton.held = false;
        rightButton.held = false;
    }

    public void Toggle(bool enable)
    {
        Reset();
        gameObject.SetActive(enable);
    }

    /// <summary>
    /// A button that is held from touch down to touch up.
    /// </summary>
    public class HoldButton : MonoBehaviour
    {
        public bool held;

        void OnMouseDown()
        {
            held = true;
        }

        void OnMouseUp()
        {
            held = false;
        }
    }
}
