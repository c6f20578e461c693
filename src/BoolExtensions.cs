/// <summary>
/// Turns a bool into the word Yes or No.
/// </summary>
public static class BoolExtensions
{
	public static string ToYesNoString(this bool value)
	{
		return value ? "Yes" : "No";
	}
}
