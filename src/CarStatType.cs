/// <summary>
/// Hp and HitPoints both name the fuel tank: the upgrade groups use Hp, the details pane HitPoints.
/// </summary>
public enum CarStatType
{
	Hp,
	HitPoints,
	Acceleration,
	MaxSpeed,
	NitroSpeed,
	NitroAmount,
}
