/// <summary>
/// The race modes; as plain enum values Classic is 0 and Destruction is 4.
/// </summary>
public enum RaceType
{
    Classic,
    Checkpoints,
    Elimination,
    Duel,
    Destruction,
}
