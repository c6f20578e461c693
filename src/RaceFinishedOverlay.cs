using UnityEngine;

/// <summary>
/// The banner shown over the track once the race is over for the player.
/// </summary>
public class RaceFinishedOverlay : MonoBehaviour
{
    public TextMesh display;

    public void SetText(string text)
    {
        display.text = text;
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
