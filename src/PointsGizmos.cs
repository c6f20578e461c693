/*
 * Draws the child transforms as a line strip with small wire spheres in the editor, rebuilding the
 * array on every gizmo pass.
 */
using UnityEngine;

public class PointsGizmos : MonoBehaviour
{
    private Transform[] path;

    public Color color = Color.white;

    private void OnDrawGizmos()
    {
        var points = transform.GetComponentsInChildren<Transform>();
        path = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i] != transform)
            {
                path[i] = points[i];
            }
        }

        // The root's slot stays null; starting at 2 joins points from index 1 onward.
        for (int i = 2; i < path.Length; i++)
        {
            var point = path[i].position;
            var prev = path[i - 1].position;

            Gizmos.DrawLine(prev, point);
            Gizmos.DrawWireSphere(point, 0.3f);
        }
    }
}
