using UnityEngine;

/// <summary>
/// What a race car is spawned with: its data at the racer's upgrade levels, paint and hit points.
/// </summary>
public class CarParams
{
    public CarData data;
    public string displayName;
    public int upgradeCount;
    public int hitPoints;
    public int currentHitPoints;
    public float dataSpeedFactor;
    public Color color;
    public Color decalColor;
    public Texture decal;
    public DrivetrainParams dtParams;
    public NitroParams nitroParams;
}
