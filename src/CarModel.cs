/// <summary>
/// Four car models, valued zero to three in declared order.
/// </summary>
public enum CarModel
{
    Compact,
    Muscle,
    Rally,
    Super,
}
