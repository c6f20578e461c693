/*
 * One section of track points; Toggle shows or hides its optional path object.
 */
using UnityEngine;

public class TrackPath : MonoBehaviour
{
    public GameObject path;
    public Transform[] points;

    public Transform[] GetPoints()
    {
        return points;
    }

    public void Toggle(bool enable)
    {
        if (path)
        {
            path.SetActive(enable);
        }
    }
}
