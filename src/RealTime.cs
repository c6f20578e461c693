using System;
using UnityEngine;

/// <summary>
/// The one clock of every game timer (upgrades, fuel refills, map cooldowns, promo offers): whole
/// seconds of UTC time, read at start-up and advanced by the time the game has run since, so timers
/// run on while the game is closed. It never reads earlier than the last time it was read, even when
/// the game ran faster than the wall clock. Tests move it with offset.
/// </summary>
public static class RealTime
{
    const string lastReadKey = "RealTimeLastRead";

    public static int offset;

    static int startup = -1;

    public static int Now
    {
        get
        {
            if (startup < 0)
            {
                int wallClock = (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
                startup = Math.Max(wallClock, PlayerPrefs.GetInt(lastReadKey, 0)) - (int)Time.realtimeSinceStartup;
            }
            int now = startup + (int)Time.realtimeSinceStartup + offset;
            PlayerPrefs.SetInt(lastReadKey, now);
            return now;
        }
    }
}
