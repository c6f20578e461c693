/*
 * Nitro values a car can be upgraded through; RaceData.CreateParams reads maxSpeed and tanks at a
 * level clamped to each property's range.
 */
using System;

[Serializable]
public class NitroData
{
    public FloatDataProperty maxSpeed = new FloatDataProperty();
    public IntDataProperty tanks = new IntDataProperty();
}
