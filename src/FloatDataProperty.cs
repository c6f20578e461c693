/*
 * A DataProperty whose per-level values are floats; SetupLevel calls Grow on the array before
 * writing the level's slot, then passes the upgrade settings to SetupCommon, and LevelCount
 * follows the array length.
 */
using System;

[Serializable]
public class FloatDataProperty : DataProperty
{
    public float[] levelValues = new float[1];

    public override int LevelCount { get { return levelValues.Length; } }

    protected override float ValueAt(int index)
    {
        return levelValues[index];
    }

    public void SetupLevel(int level, Price upgradePrice, float value, int upgradeSeconds, Price skipPrice, int powerGain)
    {
        Grow(ref levelValues, level);
        levelValues[level] = value;
        SetupCommon(level, upgradePrice, upgradeSeconds, skipPrice, powerGain);
    }
}
