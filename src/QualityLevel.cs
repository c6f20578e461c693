/// <summary>
/// Damage a car takes from a hit, by how hard the hit was.
/// </summary>
public static class QualityLevel
{
    public const int Low = 1;
    public const int Med = 2;
}
