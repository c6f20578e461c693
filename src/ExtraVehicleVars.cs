/*
 * Plain serializable car settings: limits and times for body tilt and wheel turning, and two
 * separate sets of camera rotation and braking motion values.
 */
using System;

/// <summary>
/// Body tilt, wheel and camera motion settings of one car.
/// </summary>
[Serializable]
public class ExtraVehicleVars
{
    public float bodyTiltAngleMax;
    public float bodyTiltTime;
    public float wheelRotationMax;
    public float wheelRotationMaxTime;
    /// <summary>
    /// Both camera sets are created at declaration, so either can be read even before any data
    /// fills them.
    /// </summary>
    public CameraVars fppCameraVars = new CameraVars();
    public CameraVars tppCameraVars = new CameraVars();

    [Serializable]
    public class CameraVars
    {
        public float rotationTime;
        public float maxRotationAngle;
        public float brakingDelay;
        public float brakingMove;
        public float brakingTime;
        public float brakingReturnTime;
    }
}
