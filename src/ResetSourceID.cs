/// <summary>
/// Who asked for the reset button: the track's wrong-way check or the player car's reset watcher.
/// </summary>
public enum ResetSourceID
{
    Track,
    Watcher,
}
