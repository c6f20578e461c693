/// <summary>
/// The two colours a menu button can take.
/// </summary>
public enum MenuButtonColor
{
	Green,
	Yellow,
}
