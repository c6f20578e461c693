/// <summary>
/// A car's state among five, valued zero to four as declared.
/// </summary>
public enum CarState
{
	Ready,
	Repairable,
	BeingRepaired,
	Unlocked,
	Locked,
}
