using UnityEngine;

/// <summary>
/// The elimination countdown: each time it runs out, the last racer still racing is eliminated and
/// it starts again, until the race is over.
/// </summary>
public class EliminationControl : MonoBehaviour
{
    public float interval = 15f;

    float timeLeft;
    bool running;

    void Awake()
    {
        GameController.RaceStartedEvent += RaceStarted;
        GameController.RaceFinishedEvent += RaceFinished;
    }

    void OnDestroy()
    {
        GameController.RaceStartedEvent -= RaceStarted;
        GameController.RaceFinishedEvent -= RaceFinished;
    }

    void RaceStarted()
    {
        timeLeft = interval;
        running = true;
    }

    void RaceFinished()
    {
        running = false;
        PlayerHUD.instance.SetRaceTimer(null);
    }

    void Update()
    {
        if (!running)
            return;

        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = interval;
            // May finish the race, which stops the countdown through RaceFinished.
            TrackController.instance.EliminateLastRacer();
        }

        if (running)
            PlayerHUD.instance.SetRaceTimer("ELIMINATION IN " + Timer.FormatSeconds(Mathf.CeilToInt(timeLeft)));
    }
}
