/*
 * Per-car drivetrain stats: five upgradable properties, each holding a value per level, and three
 * fixed drift settings that do not change with level.
 */
using System;

[Serializable]
public class DrivetrainData
{
    public FloatDataProperty maxSpeed = new FloatDataProperty();
    public FloatDataProperty accelTime = new FloatDataProperty();
    public FloatDataProperty revPower = new FloatDataProperty();
    public FloatDataProperty brakePower = new FloatDataProperty();
    public FloatDataProperty steeringAngle = new FloatDataProperty();
    public float driftThreshold;
    public float driftMaxSteerFactor;
    public float driftSpeedReductionFactor;
}
