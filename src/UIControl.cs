/*
 * Coordinates the in-race UI: countdown, control buttons, HUD, pause window and race-finished
 * overlay. Escape presses are routed to pause or resume through GameController. The raceFinished
 * and inputEnabled flags gate that path, and MenuAction turns input off before returning to the
 * menu.
 */
using UnityEngine;

public class UIControl : MonoBehaviour {
    public RaceStartCountdown countdown;
    public ControlButtons controlButtons;
    public PlayerHUD gameStatus;
    public RaceFinishedOverlay raceFinishedOverlay;

    public GameObject menuButton;
    public GameObject pauseWindow;

    bool raceFinished;
    bool inputEnabled = true;

    public void Init() {
        countdown.Init();
    }

    public void LateInit() {
        gameStatus.Init();
    }

    public void StartCountdown(int seconds){
        countdown.Play(seconds);
    }

    public void SetRaceFinishedText(string text) {
        raceFinishedOverlay.SetText (text);
    }

    public void SetForRaceFinished() {
        menuButton.SetActive(false);
        controlButtons.Toggle(false);
        gameStatus.Toggle(false);

        raceFinishedOverlay.Show(true);

        pauseWindow.SetActive (false);
        // After this, EscapeAction does nothing, so the pause window cannot reopen over the
        // results.
        raceFinished = true;
    }

    void TogglePauseWindow(bool enable){
        pauseWindow.SetActive(enable);

        // The pause window and the HUD, buttons and menu button are kept mutually exclusive.
        gameStatus.Toggle (!enable);
        controlButtons.Toggle(!enable);
        menuButton.SetActive (!enable);
    }

    public void ToggleButtonsAndHUD(bool enable) {
        // Sets the GameObjects active directly, unlike the Toggle calls used elsewhere.
        controlButtons.gameObject.SetActive(enable);
        gameStatus.gameObject.SetActive(enable);
    }

    public void EscapeAction() {
        if (inputEnabled && !raceFinished) {
            // Chooses pause or resume from GameController's paused state, not from any flag kept
            // here.
            if (GameController.instance.isPaused)
                ResumeAction();
            else
                PauseAction();
        }
    }

    void PauseAction() {
        // GameController.canPause can refuse, in which case the window stays closed.
        if (inputEnabled && GameController.canPause) {
            TogglePauseWindow (true);

            GameController.instance.Pause ();
        }
    }

    void ResumeAction() {
        if (inputEnabled) {
            TogglePauseWindow (false);

            GameController.instance.Resume ();
        }
    }

    void ChangeCamAction() {
        GameController.instance.CycleCamPerspective ();
    }

    void MenuAction() {
        
        // Input is disabled first, so escape presses during the transition back to the menu are
        // ignored.
        inputEnabled = false;

        GameController.instance.GoBackToMenu ();

        pauseWindow.SetActive (false);
        raceFinishedOverlay.Show (false);
    }
}
