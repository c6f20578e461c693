using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race HUD of the watched car: speed, time, position, lap, wrong way, messages, collected gold,
/// the race timer of checkpoint and elimination races, and the reset button.
/// </summary>
public class PlayerHUD : MonoBehaviour
{
    public static PlayerHUD instance;

    public SpeedDisplay speedDisplay;
    public TimeDisplay timeDisplay;
    public PositionDisplay positionDisplay;
    public LapDisplay lapDisplay;
    public WrongWayDisplay wrongWayDisplay;
    public TextMesh messageDisplay;
    public TextMesh goldDisplay;
    public TextMesh raceTimerDisplay;
    public GameObject resetButton;

    TrackController track;
    Car target;
    int goldCollected;
    // The reset button shows while any source asks for it.
    readonly HashSet<ResetSourceID> resetSources = new HashSet<ResetSourceID>();

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        track = TrackController.instance;

        positionDisplay.Init(track.racerCount);
        positionDisplay.Toggle(track.racerCount > 1);
        lapDisplay.Toggle(track.ShouldShowLaps());
        wrongWayDisplay.Toggle(false);
        messageDisplay.gameObject.SetActive(false);
        goldDisplay.gameObject.SetActive(false);
        raceTimerDisplay.gameObject.SetActive(false);
        resetButton.SetActive(false);
    }

    public void Toggle(bool enable)
    {
        gameObject.SetActive(enable);
    }

    public void SetTarget(Car car)
    {
        target = car;
        speedDisplay.SetTarget(car.GetComponent<Drivetrain>());
    }

    void Update()
    {
        if (!target)
            return;

        speedDisplay.Refresh();
        timeDisplay.SetTime(Timer.FormatTime(Timer.time));
        positionDisplay.Set(track.GetRacerPosition(target.id));
        lapDisplay.Set(Mathf.Min(track.GetRacerDisplayLap(target.id) + 1, track.lapCount), track.lapCount);
    }

    public void RacerEliminated(int racerId)
    {
        ShowMessage(RaceData.current.racers[racerId].name + " ELIMINATED");
    }

    public void CollectedGold(int amount)
    {
        goldCollected += amount;
        goldDisplay.text = goldCollected.ToString();
        goldDisplay.gameObject.SetActive(true);
        ShowMessage("+" + amount + " GOLD");
    }

    public void ShowWrongWay()
    {
        wrongWayDisplay.Toggle(true);
    }

    public void HideWrongWay()
    {
        wrongWayDisplay.Toggle(false);
    }

    public void ToggleResetButton(bool enable, ResetSourceID source)
    {
        if (enable)
            resetSources.Add(source);
        else
            resetSources.Remove(source);

        resetButton.SetActive(resetSources.Count > 0);
    }

    public void BestLapAchieved(float lapTime)
    {
        timeDisplay.SetBestTime(Timer.FormatTime(lapTime));
    }

    /// <summary>
    /// The countdown of checkpoint and elimination races; null hides it.
    /// </summary>
    public void SetRaceTimer(string text)
    {
        raceTimerDisplay.gameObject.SetActive(text != null);
        raceTimerDisplay.text = text;
    }

    void ShowMessage(string text)
    {
        messageDisplay.text = text;
        messageDisplay.gameObject.SetActive(true);
        this.Reinvoke(HideMessage, 2f);
    }

    void HideMessage()
    {
        messageDisplay.gameObject.SetActive(false);
    }

    /// <summary>
    /// The reset button puts the player's car back on the path, whichever car is watched.
    /// </summary>
    void ResetAction()
    {
        GameController.instance.ResetCar(0);
        resetSources.Clear();
        resetButton.SetActive(false);
    }
}
