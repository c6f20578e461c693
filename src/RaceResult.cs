/// <summary>
/// One row of the race results: who, in what time (or checkpoints passed), and how it ended.
/// </summary>
public class RaceResult
{
    public int racerID;
    public float time;
    public int otherGoalCount;
    public bool cancelled;
    public bool destroyed;
}
