using UnityEngine;

/// <summary>
/// Watches the player's car during the race and offers the reset button while the car has been
/// stuck, upside down or far off the path for a while.
/// </summary>
public class PlayerCarResetWatcher : MonoBehaviour
{
    public float stuckSpeed = 2f;
    public float minUpY = 0.5f;
    public float maxDistanceFromPath = 12f;
    public float troubleTimeForReset = 2f;

    Car car;
    Drivetrain dt;
    float troubleTime;

    public void Init(Car playerCar)
    {
        car = playerCar;
        dt = car.GetComponent<Drivetrain>();
    }

    void Update()
    {
        if (!car || !GameController.instance.raceStarted)
            return;

        TrackController.RacerData racerData = TrackController.instance.GetRacerData(car.id);
        bool inTrouble = !racerData.finished && (Mathf.Abs(dt.velo) < stuckSpeed || car.transform.up.y < minUpY || racerData.distanceFromPath > maxDistanceFromPath);

        troubleTime = inTrouble ? troubleTime + Time.deltaTime : 0;
        PlayerHUD.instance.ToggleResetButton(troubleTime > troubleTimeForReset, ResetSourceID.Watcher);
    }
}
