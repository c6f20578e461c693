/*
 * A map's four bonus amounts, each created up front; MapData reads repairBonus as hit points.
 */
using System;

[Serializable]
public class MapBonusSet
{
    public MapBonus goldBonus = new MapBonus();
    public MapBonus expBonus = new MapBonus();
    public MapBonus nitroBonus = new MapBonus();
    public MapBonus repairBonus = new MapBonus();
}
