using UnityEngine;

/// <summary>
/// Counts the start down a second at a time: for 4 seconds it shows 3, 2, 1 and GO!, then hides.
/// </summary>
public class RaceStartCountdown : MonoBehaviour
{
    public TextMesh display;

    int secondsLeft;

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void Play(int seconds)
    {
        secondsLeft = seconds;
        gameObject.SetActive(true);
        Tick();
    }

    void Tick()
    {
        secondsLeft--;
        if (secondsLeft < 0)
        {
            gameObject.SetActive(false);
            return;
        }

        display.text = secondsLeft > 0 ? secondsLeft.ToString() : "GO!";
        this.Invoke(Tick, 1f);
    }
}
