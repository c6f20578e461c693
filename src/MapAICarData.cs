/*
 * One AI opponent of a map: its car id and its upgrade levels.
 */
using System;

[Serializable]
public class MapAICarData
{
    public string carId;
    public CarUpgradeLevels upgradeLevels;
}
