/// <summary>
/// A step arrow of a roller: tapping it moves the value by step.
/// </summary>
public class RollerIntButton : RollerButton
{
	public int step = 1;

	public override void OnTouchUp()
	{
		roller.Select(roller.value + step);
	}
}
