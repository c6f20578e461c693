using UnityEngine;

/// <summary>
/// A wheel's trail of skid marks, kept in a ring of the last maxMarks marks.
/// </summary>
public class Skidmarks : MonoBehaviour
{
    const int maxMarks = 128;

    Material material;
    float groundOffset;
    readonly Vector3[] marks = new Vector3[maxMarks];
    readonly float[] intensities = new float[maxMarks];
    int markCount;

    public static Skidmarks CreateSkidmarks(string ownerName, Material material, float groundOffset)
    {
        Skidmarks skids = new GameObject("Skidmarks (" + ownerName + ")").AddComponent<Skidmarks>();
        skids.material = material;
        skids.groundOffset = groundOffset;
        return skids;
    }

    /// <summary>
    /// Lays a mark lifted off the ground along the normal. No intensity lays nothing and returns -1,
    /// so the next mark starts a new trail instead of joining lastIndex.
    /// </summary>
    public int AddSkidMark(Vector3 position, Vector3 normal, float intensity, int lastIndex)
    {
        if (intensity <= 0)
            return -1;

        int index = markCount % maxMarks;
        marks[index] = position + normal * groundOffset;
        intensities[index] = intensity;
        markCount++;
        return index;
    }
}
