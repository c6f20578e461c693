using System;
using UnityEngine;

/// <summary>
/// The refill clock of a car's fuel: one unit comes back every refill interval while the tank is
/// not full.
/// </summary>
[Serializable]
public class EnergyTimer
{
    // RealTime second when the next unit comes back; 0 while the tank is full.
    public int nextRefillTime;

    public int NextRefillSeconds
    {
        get { return nextRefillTime == 0 ? 0 : Mathf.Max(0, nextRefillTime - RealTime.Now); }
    }

    /// <summary>
    /// Gives the fuel after the units due by now; starts the clock when the tank is not full.
    /// </summary>
    public int Advance(int fuel, int tank, int refillSeconds)
    {
        if (fuel < tank && nextRefillTime == 0)
        {
            nextRefillTime = RealTime.Now + refillSeconds;
        }
        while (fuel < tank && RealTime.Now >= nextRefillTime)
        {
            fuel++;
            nextRefillTime += refillSeconds;
        }
        if (fuel >= tank)
        {
            nextRefillTime = 0;
        }
        return fuel;
    }
}
