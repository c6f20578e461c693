/// <summary>
/// How the car details were reached: from the garage (browsing, no race) or from a picked map.
/// </summary>
public enum CarDetailFlow
{
	Garage,
	Race,
}
