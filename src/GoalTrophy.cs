/// <summary>
/// Trophy kinds; the value rises from gold to bronze, and Goal.MarkCollected's &gt;= test relies on
/// this order.
/// </summary>
public enum GoalTrophy
{
    None,
    Gold,
    Silver,
    Bronze,
}
