/*
 * Holds the start slots and the pre-race camera. Init freezes the camera animation at speed 0,
 * moves slot 0 halfway to slot 1 for a lone racer and swaps in the alternate controller for two or
 * fewer racers. PlayPreRaceCamera starts the animation; PreRaceCameraFinished tells
 * GameController, disables the camera and deactivates this object one second later.
 */
using UnityEngine;

public class TrackStartingLocations : MonoBehaviour
{
    public Camera cinematicCamera;
    private Animator cameraAnimator;

    public RuntimeAnimatorController twoOrLessCarsAnimControl;

    public Transform[] points;

    public void Init(int racerCount)
    {
        cameraAnimator = cinematicCamera.GetComponent<Animator>();
        cameraAnimator.speed = 0;

        if (racerCount == 1)
        {
            points[0].position = (points[0].position + points[1].position) / 2;
        }

        if (racerCount <= 2)
        {
            cameraAnimator.runtimeAnimatorController = twoOrLessCarsAnimControl;
        }
    }

    public void PlayPreRaceCamera()
    {
        cameraAnimator.speed = 1;
        if (TrackBGControl.instance)
        {
            TrackBGControl.instance.SetPlayerCamera(cinematicCamera);
        }
    }

    public void PreRaceCameraFinished()
    {
        GameController.instance.PreRaceCinematicFinished();
        cinematicCamera.enabled = false;
        this.Invoke(Disable, 1f);
    }

    private void Disable()
    {
        gameObject.SetActive(false);
    }
}
