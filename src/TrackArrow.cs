using UnityEngine;

/// <summary>
/// A direction sign beside the track; path variants that drive the other way turn it round.
/// </summary>
public class TrackArrow : MonoBehaviour
{
    public void Reverse()
    {
        transform.Rotate(0, 180, 0);
    }
}
