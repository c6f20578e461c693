/*
 * Drives a cockpit camera parented to the watched car's anchor. After movement each frame, it adds
 * steering roll, a yaw that grows with speed, a slide along Z while braking, nitro particles and a
 * nitro color grade. Init must run before Start, because Start reads tf. SetTarget reparents the
 * camera through Refresh, then caches the car's input, drivetrain, nitro and first-person camera
 * settings that LateUpdate reads each frame.
 */
using UnityEngine;

public class FirstPersonCamera : MonoBehaviour
{
    public static FirstPersonCamera instance;

    Transform tf;

    Car target;
    Transform targetTf;

    Transform lookTarget;

    CarController input;
    Drivetrain dt;
    Nitro nitro;

    ExtraVehicleVars.CameraVars vars;

    /// <summary>
    /// Largest yaw in degrees, reached when the speed curve returns 1.
    /// </summary>
    float maxAngle = 3f;
    private float targetRollRotation;
    private float currentRollRotation;
    private float rollMaxRotation;
    private float rollRotationTime;
    private float currentBrakingTime;
    private float currentBrakeAnimProgress;

    [SerializeField]
    AnimationCurve _TurnRotation;

    AmplifyColorEffect ampColor;
    float ampColorStrength;

    public ParticleSystem nitroParticles;
    public Transform nitroParticleAnchor;


    public void Init()
    {
        instance = this;
        tf = transform;
    }

    void Start()
    {
        ampColor = tf.GetComponent<AmplifyColorEffect>();
        ampColor.enabled = false;

        nitroParticles.enableEmission = false;
    }

    public void SetTarget(Car newTarget)
    {
        target = newTarget;
        targetTf = newTarget.transform;

        Refresh();

        input = targetTf.GetComponent<CarController>();
        dt = targetTf.GetComponent<Drivetrain>();
        nitro = targetTf.GetComponent<Nitro>();

        vars = newTarget.Data.extraVars.fppCameraVars;
        rollMaxRotation = vars.maxRotationAngle;
        rollRotationTime = vars.rotationTime;
    }

    public void Refresh()
    {
        // Resets the local transform and zeroes the roll together, so the incremental roll in
        // ApplyRollRotation starts again from an unrolled pose.
        transform.parent = target.fppCameraAnchor;
        transform.ResetLocal();
        currentRollRotation = 0;
    }

    void LateUpdate()
    {
        if (targetTf)
        {
            ApplyRollRotation();
            ApplyBrakeMove();
            // Yaw takes the roll progress just updated above, so the camera turns in step with its
            // lean.
            ApplyYawRotation(currentRollRotation);

            nitroParticles.enableEmission = nitro.on;
            // Cancels the camera's world pitch on the particle anchor's X angle.
            nitroParticleAnchor.SetLocalEulerX(-tf.transform.eulerAngles.x);

            RefreshColorAmp();
        }
    }

    void ApplyRollRotation()
    {
        // Smoothly interpolate to a certain angle
        targetRollRotation = Mathf.Clamp(input.steer, -1, 1);
        // currentRollRotation stays in -1..1. With rollRotationTime 0.5 and a 1/60 s frame, the
        // step cap is about 0.033, so a full lean takes 0.5 s.
        float maxRotationThisFrame = Time.deltaTime / rollRotationTime;
        float rotationChange = Mathf.Clamp(targetRollRotation - currentRollRotation, -maxRotationThisFrame, maxRotationThisFrame);
        currentRollRotation += rotationChange;

        // Rotates by the change only, so the accumulated Z roll equals -currentRollRotation *
        // rollMaxRotation.
        tf.Rotate(0, 0, -rotationChange * rollMaxRotation, Space.Self);
    }

    void ApplyBrakeMove()
    {
        // Progress 0 means idle or still inside the pre-brake delay. Above 0, progress climbs to 1
        // over brakingTime while braking, then falls back to 0 over brakingReturnTime after
        // release, and the delay timer resets.
        if(currentBrakeAnimProgress > 0)
        {
            if (input.IsBraking)
            {
                currentBrakeAnimProgress += Time.deltaTime / vars.brakingTime;
                if (currentBrakeAnimProgress > 1)
                    currentBrakeAnimProgress = 1;
            }
            else
            {
                currentBrakeAnimProgress -= Time.deltaTime / vars.brakingReturnTime;
                if (currentBrakeAnimProgress <= 0)
                {
                    currentBrakeAnimProgress = 0;
                    currentBrakingTime = 0;
                }
            }
        }
        else
        {
            // Apply delay up until break starts
            if(input.IsBraking)
            {
                currentBrakingTime += Time.deltaTime;

                if(currentBrakingTime > vars.brakingDelay)
                    currentBrakeAnimProgress = Time.deltaTime / vars.brakingTime;
            }
            else
                currentBrakingTime = 0;
        }

        tf.SetLocalPositionZ(currentBrakeAnimProgress * vars.brakingMove);
    }

    void ApplyYawRotation(float turn)
    {
        // Example: velo at half of speedLimit with a curve value of 0.5 gives maxYaw 1.5, so a
        // full turn of 1 yields 1.5 degrees.
        float speedCurveValue = _TurnRotation.Evaluate(Mathf.Clamp01(dt.velo / dt.speedLimit));

        float maxYaw = maxAngle * speedCurveValue;
        tf.SetLocalEulerY(turn * maxYaw);
    }

    public void Toggle(bool active)
    {
        gameObject.SetActive(active);
    }

    void RefreshColorAmp()
    {
        // Fades in at 3 per second and out at 5 per second. BlendAmount 0 is full strength, and
        // the effect is disabled once strength reaches 0.
        if (nitro.on)
            ampColorStrength += Time.deltaTime * 3;
        else
            ampColorStrength -= Time.deltaTime * 5;

        ampColorStrength = Mathf.Clamp01(ampColorStrength);
        ampColor.enabled = ampColorStrength > 0;
        ampColor.BlendAmount = 1 - ampColorStrength;
    }
}
