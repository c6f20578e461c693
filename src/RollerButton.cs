using UnityEngine;

/// <summary>
/// An item of a roller's list: tapping it picks its value.
/// </summary>
public class RollerButton : Button
{
	public Roller roller;
	public int value;

	public override void OnTouchUp()
	{
		roller.Select(value);
	}
}
