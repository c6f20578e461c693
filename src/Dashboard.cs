/*
 * Shows the car's state on the dashboard each frame. Speed, velocity factor and control input come
 * from the drivetrain and its CarController; when either is absent, the public debug fields are
 * used instead. The values go to text meshes and to two DashboardIndicator gauges. The RPM gauge
 * eases toward a jittered target instead of jumping to it.
 */
using UnityEngine;
using System.Globalization;

public class Dashboard : MonoBehaviour
{
    public Drivetrain dt;
    CarController controller;
    TrackController track;
    public Transform fppCamSpot;
    public TextMesh speedDisplay;
    public TextMesh gearDisplay;
    public TextMesh distanceDisplay;
    public DashboardIndicator speedIndicator;
    public DashboardIndicator rpmIndicator;
    public DashboardIndicator[] randomIndicators;
    public Animator camSpotAnim;

    public int debugSpeed;
    public float debugVeloFactor;
    public float debugThrottle;

    float veloFactor;
    float targetRpmProgress;
    float currentRpmProgress;
    int racerId;

    public float VeloFactor { get { return veloFactor; } }

    bool isKMUnit = true;

    NumberFormatInfo formatInfo;

    void Start()
    {
        isKMUnit = Options.SpeedUnits == SpeedDisplayUnits.KPH;
        track = TrackController.instance;

        if(dt && dt.GetComponent<Car>())
            racerId = dt.GetComponent<Car>().id;

        // InvariantInfo is read-only, so the separator can only be changed on a clone; with it,
        // 12345 formats as "12 345".
        formatInfo = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
        formatInfo.NumberGroupSeparator = " ";
    }

    void Update()
    {
        // The lookup is retried each frame until a controller is found.
        if (!controller && dt)
            controller = dt.GetComponent<CarController>();
        
        Refresh();

        // The easing rate is deltaTime*5, so at 60 fps the needle closes about 8% of the remaining
        // gap per frame.
        currentRpmProgress = Mathf.Lerp(currentRpmProgress, targetRpmProgress, Time.deltaTime * 5f);
    }

    void Refresh()
    {
        // In miles mode, 100 km/h becomes 100/1.609 = 62.15, which the int cast truncates to 62.
        int speed = dt ? (isKMUnit ? dt.GetDisplaySpeed() : (int)(dt.GetDisplaySpeed() / 1.609f)) : debugSpeed;
        veloFactor = dt ? dt.GetVeloFactor() : Mathf.Clamp01(debugVeloFactor);

        float throttle = 0f, steer = 0f;
        int distance = track ? (int)track.GetApproximateRacerDistance (racerId) : 1666;

        if (controller)
        {
            // A brake input above 0.1 zeroes the throttle, which pulls the RPM target to 0.
            throttle = controller.brake > 0.1 ? 0f : controller.throttle;
            steer = controller.steer;
        }
        else
        {
            throttle = debugThrottle;
        }

        // The throttle caps the target. Below that cap, steering adds jitter on top of veloFactor:
        // with throttle 1, veloFactor 0.5 and steer 0, the target lands between 0.4 and 0.6.
        targetRpmProgress = Mathf.Min(throttle, veloFactor + Random.Range(-0.2f, 0.2f) * steer + Random.Range(-0.1f, 0.1f));

        if (speedDisplay)
            speedDisplay.text = speed.ToString();
        if (gearDisplay)
            gearDisplay.text = Mathf.Clamp(Mathf.CeilToInt(veloFactor * 5f), 1, 5).ToString();
        if (distanceDisplay)
            distanceDisplay.text = distance.ToString("n0", formatInfo);
        
        if (speedIndicator)
            speedIndicator.SetProgress(veloFactor);
        if (rpmIndicator)
            rpmIndicator.SetProgress(currentRpmProgress);
    }
}
