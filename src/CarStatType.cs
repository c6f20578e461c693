/// <summary>
/// Hp and HitPoints are one stat, the fuel tank: the upgrade groups say Hp, the details pane HitPoints.
/// </summary>
public enum CarStatType
{
	Hp,
	HitPoints = Hp,
	Acceleration,
	MaxSpeed,
	NitroSpeed,
	NitroAmount,
}
