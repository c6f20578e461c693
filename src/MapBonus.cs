using System;

/// <summary>
/// How much of one kind of bonus (gold, XP, nitro, fuel) can be picked up on a map.
/// </summary>
[Serializable]
public class MapBonus
{
    public int amount;
}
