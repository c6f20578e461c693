/*
 * Shows a Drivetrain's speed as a whole number in km/h or mph. The unit is read from Options only
 * in SetTarget, so a later options change takes effect at the next SetTarget call.
 */
using UnityEngine;

public class SpeedDisplay : MonoBehaviour {
    public TextMesh display;
    public TextMesh unitsDisplay;

    private Drivetrain target;
    private bool isKMUnit = true;

    public void SetTarget(Drivetrain newTarget){
        target = newTarget;

        isKMUnit = Options.SpeedUnits == SpeedDisplayUnits.KPH;
        unitsDisplay.text = isKMUnit ? "KMH" : "MPH";

        Refresh ();
    }

    public void Refresh(){
        // Mph divides by 1.609 and truncates, so 100 km/h shows 62. Refresh needs SetTarget to
        // have run first.
        int displaySpeed = isKMUnit ? target.GetDisplaySpeed () : (int) (target.GetDisplaySpeed () / 1.609f);
        display.text = displaySpeed.ToString ();
    }
}
