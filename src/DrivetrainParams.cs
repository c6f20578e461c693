/// <summary>
/// Drivetrain values at the racer's levels, in data units; the drift values differ for AI drivers.
/// </summary>
public class DrivetrainParams
{
    public float accelTime;
    public float brakePower;
    public float revPower;
    public float steeringAngle;
    public float maxSpeed;
    public float driftThreshold;
    public float driftThesholdAI;
    public float driftMaxSteerFactor;
    public float driftMaxSteerFactorAI;
    public float driftSpeedReductionFactor;
    public float driftSpeedReductionFactorAI;
}
