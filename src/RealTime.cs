using System;

/// <summary>
/// The one clock of every game timer (upgrades, fuel refills, map cooldowns, promo offers): whole
/// seconds of real UTC time, so timers run on while the game is closed. Tests move it with offset.
/// </summary>
public static class RealTime
{
    public static int offset;

    public static int Now
    {
        get { return (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds + offset; }
    }
}
