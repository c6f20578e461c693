using System;
using UnityEngine;

/// <summary>
/// The one clock of every game timer (upgrades, fuel refills, map cooldowns, promo offers): whole
/// seconds of UTC time, read at start-up and advanced by the time the game has run since, so timers
/// run on while the game is closed. Tests move it with offset.
/// </summary>
public static class RealTime
{
    public static int offset;

    static readonly int startup = (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;

    public static int Now
    {
        get { return startup + (int)Time.realtimeSinceStartup + offset; }
    }
}
