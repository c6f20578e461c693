/// <summary>
/// Three drivetrain kinds, RWD, AWD and FWD, valued zero to two.
/// </summary>
public enum DrivetrainType
{
    RWD,
    AWD,
    FWD,
}
