using System;

/// <summary>
/// Upgrade level of each stat of an AI car.
/// </summary>
[Serializable]
public class CarUpgradeLevels
{
    public int hp;
    public int speed;
    public int accel;
    public int nitroPower;
    public int nitroTanks;
}
