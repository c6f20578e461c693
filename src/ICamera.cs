/// <summary>
/// A camera the follow camera drives: a plain one or a composite of several.
/// </summary>
public interface ICamera
{
    float fieldOfView { get; set; }
    bool camEnabled { get; set; }
}
