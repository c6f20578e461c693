/// <summary>
/// What a map's goal steps measure: finishing place, winning a duel, or checkpoints reached.
/// </summary>
public enum GoalType
{
    Position,
    DuelWin,
    Checkpoints,
}
