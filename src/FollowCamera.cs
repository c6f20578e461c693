/*
 * Runs a third-person chase camera built from nested transforms. The root follows the watched
 * car's position and yaw, and innerAnchor swings around it. The active sub-camera sits at a local
 * offset and looks at the car's look point. Each LateUpdate turns throttle, brake, nitro and
 * steering into speedFactor, which pushes the camera back and widens the field of view, with shake
 * and steering roll added on top; after RaceFinishedEvent it eases toward one fixed pose instead.
 * Init must run before SetTarget, and SetTarget before the first LateUpdate, which reads the
 * target's components without null checks.
 */
using System;
using UnityEngine;

// Follow Transform Camera
public class FollowCamera : MonoBehaviour
{
    public static FollowCamera instance;

    Transform worldAnchor;
    public Transform innerAnchor;

    public Transform target;
    public Transform lookTarget;
    public Transform rotationAnchor;
    Rigidbody targetRb;
    Drivetrain targetDt;
    Nitro targetNitro;
    int targetID;
    public Transform camTransform;
    ICamera cam;
    CarController input;

    public bool allowRotation;
    float currentLatRot;
    float currentVeloMag;

    private Vector3 currentPosition;
    private Vector3 targetPosition;
    public Vector3 basePosition;
    public float dynamicMoveMagnitude = 0.5f;
    private float currentDynamicMove;
    /// <summary>
    /// How far the camera is pushed back, 0 at rest. It is clamped at 0 from below each frame, with
    /// no upper clamp here.
    /// </summary>
    private float speedFactor;

    public float baseShakeMagnitude = 0.2f;
    public float nitroShakeMagnitude = 0.05f;
    /// <summary>
    /// Shake magnitude lost per second; at the defaults a base shake of 0.2 fades out in 20
    /// seconds.
    /// </summary>
    public float shakeDecay = 0.01f;

    private bool isShaking;
    private float shakeMagnitude;

    Vector3 anchorPos;
    float currentAngle;
    float targetAngle;

    Vector3 currentUp;

    bool nitroOn;
    /// <summary>
    /// Nitro shake timing, captured from the nitro's TimeLeft when nitro turns on; see
    /// ApplyNitroShake.
    /// </summary>
    float nitroShakeCurrFadeTime;
    float nitroShakeMaxFadeTime;
    float nitroShakeMinFadeTime;
    float nitroShakeFactor;

    float nitroBoostTime;

    bool gearEmulationEnabled;
    /// <summary>
    /// Speed thresholds per emulated gear, built in SetTarget and indexed by currentGear.
    /// </summary>
    float[] gearChangeThresholds;
    int currentGear;
    float gearChangeProgress;

    bool isRaceFinished;

    public float minFOV = 60;
    public float maxFOV = 80;
    public float nitroBoostFOV = 10;

    ExtraVehicleVars.CameraVars vars;

    [SerializeField]
    Transform[] subCams;
    int subCamIndex;

    AmplifyColorEffect ampColor;
    float ampColorStrength;
    public ParticleSystem nitroParticles;

    public void Init()
    {
        worldAnchor = transform;
        instance = this;
        // Activates the inspector-assigned camera and caches its color effect and ICamera, so
        // Toggle can be called right after Init.
        SetSubCamera(camTransform);
        // Paired with the removal in OnDestroy; the handler only switches LateUpdate to the finish
        // pose.
        GameController.RaceFinishedEvent += RaceFinished;
    }

    void Start()
    {
        // targetPosition.x stays at basePosition.x from here on, because LateUpdate only rewrites
        // y and z.
        targetPosition = currentPosition = basePosition;
        ampColor = camTransform.GetComponent<AmplifyColorEffect>();
        if(ampColor)
            ampColor.enabled = false;
    }

    public void CycleSubCamera()
    {
        subCamIndex++;
        // Wraps to 0 after the last sub-camera; starting from index 0, the first call moves to
        // index 1.
        if (subCamIndex >= subCams.Length)
            subCamIndex = 0;
        SetSubCamera(subCams[subCamIndex]);
    }

    public void SetSubCamera(Transform camTf)
    {
        // The previous camera is deactivated before the new one is switched on, so only one stays
        // active.
        if(camTransform)
            camTransform.gameObject.SetActive(false);
        camTransform = camTf;
        camTransform.gameObject.SetActive(true);

        ampColor = camTransform.GetComponent<AmplifyColorEffect>();
        // Prefers GenericCamera and falls back to CompositeCamera. ampColor may be null, and it is
        // checked before use in LateUpdate.
        cam = camTransform.GetComponent<GenericCamera>();
        if (cam == null)
            cam = camTransform.GetComponent<CompositeCamera>();
    }

    void RaceFinished()
    {
        isRaceFinished = true;
    }

    void OnDestroy()
    {
        GameController.RaceFinishedEvent -= RaceFinished;
    }

	public void SetTarget(Car newTarget)
    {
        target = newTarget.transform;
        lookTarget = newTarget.cameraLookPoint;
        targetID = newTarget.id;
        targetRb = target.rigidbody;
        targetDt = target.GetComponent<Drivetrain>();
        targetNitro = target.GetComponent<Nitro>();
        input = target.GetComponent<CarController>();

        // Gear emulation settings
        float vMax = targetDt.speedLimit;
        // With speedLimit 50 the thresholds are 0, 35, 45 and float.MaxValue; the last entry keeps
        // the top gear from ever shifting up.
        gearChangeThresholds = new float[] { 0, 0.7f * vMax, 0.9f * vMax, float.MaxValue };
        RefreshCurrentGear();
        // Seeds currentUp so its lerp starts from the new car's up rather than the previous
        // target's.
        currentUp = target.up;

        vars = newTarget.Data.extraVars.tppCameraVars;
        rollMaxRotation = vars.maxRotationAngle;
        // Degrees per second: maxRotationAngle 6 with rotationTime 0.3 moves the roll at 20
        // degrees per second.
        rollRotationSpeed = rollMaxRotation / vars.rotationTime;
    }
    
    public void Shake(float magnitudeFactor = 1)
    {
        shakeMagnitude = baseShakeMagnitude * magnitudeFactor;
        isShaking = true;
        // LateUpdate lerps from this -1 and clamps results below 0 to 0, so the push-back
        // collapses for a few frames.
        speedFactor = -1; // make camera to push the player out, feels more dynamic this way
    }

    public void ShakeForTarget(int id, float magnitudeFactor = 1)
    {
        // Only events for the watched car shake the camera.
        if (targetID == id)
            Shake(magnitudeFactor);
    }

    public Vector3 ApplyShake(Vector3 position)
    {
        // Normalizing puts the offset on the circle's edge, so each frame moves exactly
        // shakeMagnitude in a random direction.
        var shakeOffset = UnityEngine.Random.insideUnitCircle.normalized * shakeMagnitude;
        position.x += shakeOffset.x;
        position.y += shakeOffset.y;

        shakeMagnitude -= shakeDecay * Time.deltaTime;
        if (shakeMagnitude <= 0)
        {
            shakeMagnitude = 0;
            isShaking = false;
        }
        return position;
    }

    void RefreshTargetAngle()
    {
        // Forward speed above -3 keeps the camera behind the car. Reversing faster than that turns
        // innerAnchor by 180 degrees.
        if(!isRaceFinished)
        {
            // Flip the camera if we're moving backwards
            if (targetDt.velo > -3)
                targetAngle = 0;
            else
                targetAngle = 180;
        }
        else
        {
            targetAngle = 155f;
        }
    }

    void LateUpdate()
    {
        // The root copies the car's position here and its yaw in ApplyMainRotation.
        worldAnchor.position = target.position;

        ApplyMainRotation();
        // Only updates the roll amount. ApplySteerRotation applies it after LookAt, because LookAt
        // replaces the camera's rotation.
        CalcSteerRotation();

        Vector3 velo = targetRb.velocity;

        // Below 2 units per second the velocity is swapped for the unit forward vector, so
        // currentVeloMag reads 1.
        if (velo.sqrMagnitude < 4)
            velo = target.forward;

        if(!isRaceFinished)
        {
            RefreshTargetAngle();

            currentVeloMag = velo.magnitude;

            float maxVeloMag = 20;

            // change FOV
            if (input.brake > 0.1f)
            {
                // Braking sets speedFactor straight to -1, which the clamp below turns into 0.
                speedFactor = -1;
            }
            else if (input.throttle > 0.8f)
            {
                // Speed 0..20 maps to 0..1; the nitro and steering terms below adjust it before
                // squaring.
                float targetSpeedFactor = Mathf.Clamp(currentVeloMag, 0, maxVeloMag) / maxVeloMag;
                float lerpSpeed = Time.deltaTime;

                // Nitro makes camera more far away, nice dynamic touch, IMO
                if (targetNitro.on)
                {
                    // nitroOn is still false on the first nitro frame, because ApplyNitroShake
                    // sets it later in this LateUpdate, so the boost timer starts at 2 once per
                    // activation.
                    if (!nitroOn)
                        nitroBoostTime = 2;

                    // With the constant +0.5 below, the factor gains 1 during the first second,
                    // 0.25 in the next and 0.5 after that.
                    if (nitroBoostTime > 0)
                    {
                        if (nitroBoostTime > 1)
                            targetSpeedFactor += 0.5f;
                        else
                            targetSpeedFactor -= 0.25f;
                        nitroBoostTime -= Time.deltaTime;
                    }

                    targetSpeedFactor += 0.5f;
                    lerpSpeed *= 2;
                }

                // Turning reverses effect, so camera came to player out-of-turn and gets more closer to car in it.
                targetSpeedFactor -= ((Mathf.Clamp(Mathf.Abs(input.steer), 0.5f, 1f)) - 0.5f) * 2;
                // Steer under 0.5 costs nothing, and full steer subtracts 1. Example: speed 20
                // without nitro and steer 0.75 gives 1 - 0.5 = 0.5, squared to 0.25.
                targetSpeedFactor *= targetSpeedFactor;
                // Lerping by deltaTime covers about 1/60 of the gap per frame at 60 fps, twice
                // that with nitro.
                speedFactor = Mathf.Lerp(speedFactor, targetSpeedFactor, lerpSpeed);
            }
            else
            {
                speedFactor = Mathf.Lerp(speedFactor, 0, Time.deltaTime * 2);
            }

            // Gears
            if (gearEmulationEnabled)
            {
                // Upshifts when speed passes the current gear's threshold, and downshifts only
                // below the threshold two entries back. With speedLimit 50, gear 3 shifts down
                // only below 35.
                if (currentVeloMag > gearChangeThresholds[currentGear])
                {
                    currentGear++;
                    gearChangeProgress = 0;
                }
                else if (currentGear > 1 && currentVeloMag < gearChangeThresholds[currentGear - 2])
                {
                    currentGear--;
                }

                // For one second after an upshift, speedFactor dips while progress is under 0.5
                // and recovers after, scaled by timeScale.
                if (gearChangeProgress < 1)
                {
                    if (gearChangeProgress < 0.5f)
                        speedFactor -= (gearChangeProgress / 5) * Time.timeScale;
                    else if (gearChangeProgress < 1f)
                        speedFactor += ((gearChangeProgress - 0.5f) / 5) * Time.timeScale;

                    gearChangeProgress += Time.deltaTime;
                }
            }
           
            if(speedFactor <= 0)
                speedFactor = 0;

            currentDynamicMove = dynamicMoveMagnitude * speedFactor;

            targetPosition.y = basePosition.y;
            // The brake offset from GetBrakeOffset adds to the speed push-back; this call also
            // advances its state once per frame.
            targetPosition.z = basePosition.z - currentDynamicMove + GetBrakeOffset();
            // currentPosition trails targetPosition, so the FOV below follows the smoothed
            // distance rather than the raw one.
            currentPosition = Vector3.Lerp(currentPosition, targetPosition, Time.deltaTime * 2);

            Vector3 camPos = currentPosition;

            // FOV grows linearly with how far the camera sits behind basePosition. With defaults
            // 60 to 80 and dynamicMoveMagnitude 0.5, a pull-back of 0.5 gives 80. A pull-back of 1
            // gives 100, above the 90 cap, which SoftClampFOV brings to 95.
            cam.fieldOfView = SoftClampFOV(minFOV + (maxFOV - minFOV) * (basePosition.z - currentPosition.z) / dynamicMoveMagnitude, minFOV, maxFOV + nitroBoostFOV, 2);
            if (isShaking)
                camPos = ApplyShake(camPos);

            // Nitro shake runs after any ordinary shake, so both offsets can stack in one frame.
            if (targetNitro.on)
            {
                camPos = ApplyNitroShake(camPos);
            }
            else
            {
                // Clearing nitroOn lets the next activation capture fresh timing in
                // ApplyNitroShake.
                nitroOn = false;
            }

            camTransform.localPosition = camPos;

            currentAngle = Mathf.LerpAngle(currentAngle, targetAngle, Time.deltaTime * 2);

            innerAnchor.localEulerAngles = new Vector3(0, currentAngle, 0);
            // The up vector trails the car's up, so the camera eases into tilts instead of
            // matching them at once.
            currentUp = Vector3.Lerp(currentUp, target.up, Time.deltaTime);

            camTransform.LookAt(lookTarget.position, currentUp);

            ApplySteerRotation();
        }
        else 
        {
            // After the finish, the camera eases by deltaTime per frame toward fixed local
            // rotations, a fixed position and a 34 degree FOV.
            innerAnchor.localRotation = Quaternion.Slerp(innerAnchor.localRotation, new Quaternion(-0.009833815f, 0.976401f, 0.0908943f, 0.1956599f), Time.deltaTime);

            camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, new Vector3(-0.1522874f, 0.8647543f, -3.38911f), Time.deltaTime);
            camTransform.localRotation = Quaternion.Slerp(camTransform.localRotation, new Quaternion(0.04715635f, -0.03434528f, 0.001621641f, 0.9982956f), Time.deltaTime);
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 34, Time.deltaTime);
        }

        // Both effects run in either branch, so particles and color grade keep following the nitro
        // state after the finish.
        if (nitroParticles)
            nitroParticles.enableEmission = targetNitro.on;

        if (ampColor)
            RefreshColorAmp();
    }


    // ------------------

    void ApplyMainRotation()
    {
        worldAnchor.SetEulerY(target.eulerAngles.y);
    }

    private float targetRollRotation;
    private float currentRollRotation;
    private float rollMaxRotation;
    private float rollRotationSpeed;

    void CalcSteerRotation()
    {
        // Target roll in degrees, so steer 1 with maxRotationAngle 6 asks for 6 degrees.
        targetRollRotation = input.steer * rollMaxRotation;
        float maxRotationThisFrame = rollRotationSpeed * Time.deltaTime;
        float rotationChange = Mathf.Clamp(targetRollRotation - currentRollRotation, -maxRotationThisFrame, maxRotationThisFrame);
        currentRollRotation += rotationChange;

        // Keeps the roll within plus or minus rollMaxRotation even if steer leaves -1..1.
        if (currentRollRotation > rollMaxRotation)
        {
            rotationChange -= currentRollRotation - rollMaxRotation;
            currentRollRotation = rollMaxRotation;
        }
        else if (currentRollRotation < -rollMaxRotation)
        {
            rotationChange -= currentRollRotation - rollMaxRotation;
            currentRollRotation = -rollMaxRotation;
        }
    }

    void ApplySteerRotation()
    {
        // Roll is reapplied after LookAt each frame, so it does not accumulate.
        camTransform.Rotate(Vector3.forward, -currentRollRotation, Space.Self);
    }

    private float currentBrakingTime;
    private float currentBrakeAnimProgress;

    /// <summary>
    /// Same delay-then-ramp state machine as FirstPersonCamera.ApplyBrakeMove, but it returns the Z
    /// offset instead of moving a transform.
    /// </summary>
    private float GetBrakeOffset()
    {
        if (currentBrakeAnimProgress > 0)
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
            if (input.IsBraking)
            {
                currentBrakingTime += Time.deltaTime;

                if (currentBrakingTime > vars.brakingDelay)
                    currentBrakeAnimProgress = Time.deltaTime / vars.brakingTime;
            }
            else
                currentBrakingTime = 0;
        }

        return currentBrakeAnimProgress * vars.brakingMove;
    }

    Vector3 ApplyNitroShake(Vector3 camPosition)
    {
        if (!nitroOn)
        {
            // On the first nitro frame, the remaining nitro time becomes the fade range, with its
            // floor at 20 percent of it. If TimeLeft is 0 or less, the range is widened to one
            // second above the floor.
            nitroShakeMaxFadeTime = targetNitro.TimeLeft;
            nitroShakeCurrFadeTime = nitroShakeMaxFadeTime;
            nitroShakeMinFadeTime = nitroShakeMaxFadeTime * 0.2f;
            nitroOn = true;

            if (nitroShakeMaxFadeTime <= nitroShakeMinFadeTime)
                nitroShakeMaxFadeTime = nitroShakeMinFadeTime + 1;
        }

        // The factor is half the progress plus 0.5, so a progress of 1 gives full
        // nitroShakeMagnitude and a progress of 0 gives half of it.
        nitroShakeFactor = Helper.ProgressWithinBounds(nitroShakeCurrFadeTime, nitroShakeMinFadeTime, nitroShakeMaxFadeTime) / 2 + 0.5f;
        shakeMagnitude = nitroShakeMagnitude * nitroShakeFactor;
        nitroShakeCurrFadeTime -= Time.deltaTime;

        // The countdown holds at the floor, so the shake settles at its reduced strength for the
        // rest of the nitro.
        if (nitroShakeCurrFadeTime < nitroShakeMinFadeTime)
            nitroShakeCurrFadeTime = nitroShakeMinFadeTime;

        return ApplyShake(camPosition);
    }

    void RefreshCurrentGear()
    {
        // Picks the first gear whose threshold exceeds the speed. With thresholds 0, 35, 45,
        // MaxValue, a speed of 40 gives gear 2, a standing car gear 1 and a reversing car gear 0.
        int gearIndex = 0;
        float carVelo = targetDt.velo;
        for (; gearIndex < gearChangeThresholds.Length; gearIndex++)
        {
            if (carVelo < gearChangeThresholds[gearIndex])
                break;
        }
        currentGear = gearIndex;
    }

    public void Toggle(bool enable)
    {
        // Toggles through ICamera's camEnabled; the GameObject stays active, unlike
        // FirstPersonCamera.Toggle.
        cam.camEnabled = enable;
    }

    float SoftClampFOV(float val, float min, float max, float power)
    {
        // Only the part beyond a bound is divided by power; with max 90 and power 2, 100 becomes
        // 95 and 80 stays 80.
        if(val > max)
            return val + (max - val) / power;
        else if (val < min)
            return min - (min - val) / power; 
        else
            return val;
    }

    void RefreshColorAmp()
    {
        // Fades in at 3 per second and out at 5 per second, the same as the first-person camera.
        if (targetNitro.on)
            ampColorStrength += Time.deltaTime * 3;
        else
            ampColorStrength -= Time.deltaTime * 5;

        ampColorStrength = Mathf.Clamp01(ampColorStrength);
        ampColor.enabled = ampColorStrength > 0;
        ampColor.BlendAmount = 1 - ampColorStrength;
    }
}
