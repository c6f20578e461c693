// Stand-in for Unibill's UnibillState: the answer to Initialise.
public enum UnibillState
{
    SUCCESS,
}
