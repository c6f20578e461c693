/*
 * A DataProperty whose per-level values are ints, returned as floats by ValueAt; SetupLevel calls
 * Grow on the array, writes the level's slot, then calls SetupCommon.
 */
using System;

[Serializable]
public class IntDataProperty : DataProperty
{
    public int[] levelValues = new int[1];

    public override int LevelCount { get { return levelValues.Length; } }

    protected override float ValueAt(int index)
    {
        return levelValues[index];
    }

    public void SetupLevel(int level, Price upgradePrice, int value, int upgradeSeconds, Price skipPrice, int powerGain)
    {
        Grow(ref levelValues, level);
        levelValues[level] = value;
        SetupCommon(level, upgradePrice, upgradeSeconds, skipPrice, powerGain);
    }
}
