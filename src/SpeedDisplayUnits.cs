/// <summary>
/// The units a speed display can use; as enum values KPH is 0 and MPH is 1.
/// </summary>
public enum SpeedDisplayUnits
{
	KPH,
	MPH
}
