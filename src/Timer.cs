using UnityEngine;

/// <summary>
/// The race clock: counts scaled time while running; time is shared through the static field.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer instance;
    public static float time;

    bool running;

    void Awake()
    {
        instance = this;
        time = 0;
    }

    void Update()
    {
        if (running)
            time += Time.deltaTime;
    }

    public void Run()
    {
        running = true;
    }

    public void Stop()
    {
        running = false;
    }

    /// <summary>
    /// "m:ss", for example 75 gives "1:15".
    /// </summary>
    public static string FormatSeconds(int seconds)
    {
        return (seconds / 60) + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// "m:ss.ff", for example 75.5 gives "1:15.50"; negative times (no lap yet) show as "-:--.--".
    /// </summary>
    public static string FormatTime(float time)
    {
        if (time < 0)
            return "-:--.--";
        int hundredths = Mathf.RoundToInt(time * 100);
        return FormatSeconds(hundredths / 100) + "." + (hundredths % 100).ToString("00");
    }
}
