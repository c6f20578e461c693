/*
 * Shows and cycles the player's camera, steering and speed-unit settings. Each change action moves
 * the stored option to its next value and refreshes only its own label. All three labels are
 * rebuilt before the pane becomes visible, and the options are saved when the pane starts hiding.
 * Show and Hide slide an anchor vertically with iTween.
 */
using UnityEngine;

public class OptionsPane : Pane
{
    public TextMesh chosenCameraModeDisplay;
    public TextMesh chosenSteeringMethodDisplay;
    public TextMesh chosenSpeedUnitsDisplay;
    public GameObject animationAnchor;
    public Window galleryWindow;

    protected override void WillShow()
    {
        // The labels are filled before base.WillShow activates the pane.
        RefreshCamera();
        RefreshSteering();
        RefreshUnits();

        base.WillShow();
    }

    protected override void WillHide()
    {
        base.WillHide();

        // Saving on hide rather than on each toggle writes every change made while the pane was
        // open in a single call.
        Options.Save();
    }

    public override void Show()
    {
        WillShow();

        // Stopping any running tween first lets a show that interrupts a hide start cleanly from y
        // = 2.
        iTween.Stop(animationAnchor);
        animationAnchor.transform.SetLocalPositionY(2);
        iTween.MoveTo(animationAnchor,
            iTween.Hash("y", 0.0f,
                        "time", 0.5f));

        this.Reinvoke(ShowFinished, 0.5f);
    }

    public override void Hide()
    {
        WillHide();

        iTween.Stop(animationAnchor);
        iTween.MoveTo(animationAnchor,
            iTween.Hash("y", 2f,
                        "time", 0.5f));

        // HideFinished fires at 0.25 seconds, halfway through the 0.5 second slide, so the pane
        // deactivates before the tween ends.
        this.Reinvoke(HideFinished, 0.25f);
    }

    #region Parts

    void RefreshCamera()
    {
        // This fallback text shows if the stored mode matches neither case.
        string displayName = "Camera";

        switch (Options.CameraMode)
        {
            case CameraMode.Normal:
                displayName = "Normal";
                break;
            case CameraMode.FPP:
                displayName = "Immersive";
                break;
        }

        chosenCameraModeDisplay.text = displayName;
    }

    void RefreshSteering()
    {
        string displayName = "Steering";

        switch (Options.SteeringMethod)
        {
            case SteeringMethod.Tilt:
                displayName = "Tilt";
                break;
            case SteeringMethod.Buttons:
                displayName = "Buttons";
                break;
        }

        chosenSteeringMethodDisplay.text = displayName;
    }

    void RefreshUnits()
    {
        string displayName = "Units";

        switch (Options.SpeedUnits)
        {
            case SpeedDisplayUnits.KPH:
                displayName = "KMH";
                break;
            case SpeedDisplayUnits.MPH:
                displayName = "MPH";
                break;
        }

        chosenSpeedUnitsDisplay.text = displayName;
    }

    #endregion

    #region Actions

    void ChangeCameraAction()
    {
        // Toggles between the two modes; any other stored value resets to Normal.
        CameraMode nextMode = CameraMode.Normal;

        switch (Options.CameraMode)
        {
            case CameraMode.Normal:
                nextMode = CameraMode.FPP;
                break;
            case CameraMode.FPP:
                nextMode = CameraMode.Normal;
                break;
        }

        Options.CameraMode = nextMode;

        RefreshCamera();
    }

    void ChangeSteeringAction()
    {
        SteeringMethod nextMethod = SteeringMethod.Tilt;

        switch (Options.SteeringMethod)
        {
            case SteeringMethod.Tilt:
                nextMethod = SteeringMethod.Buttons;
                break;
            case SteeringMethod.Buttons:
                // From Buttons, the setting switches back to Tilt only on devices that can tilt;
                // otherwise it stays Buttons.
                if (Device.CanTilt())
                {
                    nextMethod = SteeringMethod.Tilt;
                }
                else
                {
                    nextMethod = SteeringMethod.Buttons;
                }
                break;
        }

        Options.SteeringMethod = nextMethod;

        RefreshSteering();
    }

    void ChangeUnitAction()
    {
        // Toggles between KPH and MPH; any other stored value becomes KPH.
        SpeedDisplayUnits nextUnits = SpeedDisplayUnits.KPH;

        switch (Options.SpeedUnits)
        {
            case SpeedDisplayUnits.KPH:
                nextUnits = SpeedDisplayUnits.MPH;
                break;
            case SpeedDisplayUnits.MPH:
                nextUnits = SpeedDisplayUnits.KPH;
                break;
        }

        Options.SpeedUnits = nextUnits;

        RefreshUnits();
    }

    void GalleryAction()
    {
        MenuControl.instance.ShowGalleryWindow();
    }

    #endregion
}
