/*
 * A map's AI setup; CarPicked compares the car's power with recommendedPower.
 */
using System;

[Serializable]
public class MapAIData
{
    public int recommendedPower;
    public float skill;
    public float skillModifier;
    public float nitroFactor;
    public MapAICarData[] aiCars = new MapAICarData[0];
}
