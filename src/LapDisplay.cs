/*
 * Writes the lap counter text, and Toggle shows or hides the whole object.
 */
using UnityEngine;

public class LapDisplay : MonoBehaviour
{
    public TextMesh display;

    /// <summary>
    /// Lap is one-based: "LAP 2/3".
    /// </summary>
    public void Set(int lap, int lapCount)
    {
        display.text = "LAP " + lap + "/" + lapCount;
    }

    public void Toggle(bool enable)
    {
        gameObject.SetActive(enable);
    }
}
