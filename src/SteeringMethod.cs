/// <summary>
/// The steering choices; as enum values Tilt is 0 and Buttons is 1.
/// </summary>
public enum SteeringMethod
{
	Tilt,
	Buttons
}
