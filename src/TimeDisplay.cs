/*
 * Shows the race time text. When canShowBestTime allows, it also reveals the best-lap label and
 * plays an iTween scale-from that starts at twice the current scale and lasts 0.5 seconds.
 */
using UnityEngine;

public class TimeDisplay : MonoBehaviour
{
    public TextMesh timeDisplay;
    public TextMesh bestLapTimeDisplay;
    public bool canShowBestTime;

    public void SetTime(string timeString)
    {
        timeDisplay.text = timeString;
    }

    public void SetBestTime(string timeString)
    {
        // When showing is not allowed, the call is ignored and the label keeps its current state.
        if (canShowBestTime)
        {
            bestLapTimeDisplay.gameObject.SetActive(true);
            bestLapTimeDisplay.text = timeString;

            iTween.ScaleFrom(gameObject, transform.localScale * 2.0f, .5f);
        }
    }
}
