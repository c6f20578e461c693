/*
 * Builds the point ring for a track variant by joining path sections in the variant's order, each
 * optionally reversed, and hides the sections it leaves out. It also switches extra colliders on
 * or off and reverses arrows as the variant lists, and records the variant as CurrentVariant.
 * TrackController calls Setup and then GetPoints, or Disable when it uses debug points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackPaths : MonoBehaviour
{
    public TrackPath[] paths;
    public TrackPathVariant[] pathVariants;
    public GameObject[] extraColliders;

    public int CurrentVariant
    {
        get;
        private set;
    }

    private Transform[] points;
    private Transform[] inactivePoints;

    public void Setup(int variantIndex)
    {
        // Out-of-range indices are clamped, so -1 selects the first variant.
        variantIndex = Mathf.Clamp(variantIndex, 0, pathVariants.Length - 1);
        CurrentVariant = variantIndex;

        Setup(pathVariants[variantIndex]);
    }

    public void Setup(TrackPathVariant variant)
    {
        // A single path is used as is; the variant's parts, colliders and arrows are ignored.
        if (paths.Length == 1)
        {
            points = paths[0].GetPoints();
            inactivePoints = new Transform[0];
        }
        else
        {
            TrackPathVariantPart[] pathParts = variant.pathParts;
            List<int> untouchedPathIndices = Helper.GetOrderedIntList(0, paths.Length);

            List<Transform> mainPointList = new List<Transform>();
            for (int i = 0; i < pathParts.Length; i++)
            {
                // Part indices in variant data are one-based.
                int pathIndex = pathParts[i].index - 1;
                Transform[] partPoints = paths[pathIndex].GetPoints();

                if (pathParts[i].reverse)
                {
                    // Array.Reverse works on the array the TrackPath itself holds, so that section
                    // stays reversed afterwards.
                    Array.Reverse(partPoints);
                }

                if (mainPointList.Count > 0 && partPoints.Length > 0)
                {
                    // Runs before AddRange, so it turns the previous part's last point towards
                    // this part's first point.
                    mainPointList[mainPointList.Count - 1].LookAt(partPoints[0]);
                }

                mainPointList.AddRange(partPoints);

                paths[pathIndex].Toggle(true);
                untouchedPathIndices.Remove(pathIndex);
            }

            // Points of unused sections go to inactivePoints, which GetPoints does not return.
            List<Transform> otherPointList = new List<Transform>();
            for (int i = 0; i < untouchedPathIndices.Count; i++)
            {
                TrackPath path = paths[untouchedPathIndices[i]];
                path.Toggle(false);
                otherPointList.AddRange(path.GetPoints());
            }

            // Closes the ring by turning the last point toward the first.
            if (mainPointList.Count > 2)
            {
                mainPointList[mainPointList.Count - 1].LookAt(mainPointList[0]);
            }

            points = mainPointList.ToArray();
            inactivePoints = otherPointList.ToArray();

            int[] collidersIndices = variant.collidersIndices;
            // With an empty list the extra colliders stay as they are; otherwise the listed ones
            // are enabled and all others disabled.
            if (collidersIndices.Length > 0)
            {
                List<int> inactiveColliderIndexs = Helper.GetOrderedIntList(0, extraColliders.Length);
                for (int i = 0; i < collidersIndices.Length; i++)
                {
                    int colliderIndex = collidersIndices[i];
                    extraColliders[colliderIndex].SetActive(true);
                    inactiveColliderIndexs.Remove(colliderIndex);
                }
                for (int i = 0; i < inactiveColliderIndexs.Count; i++)
                {
                    extraColliders[inactiveColliderIndexs[i]].SetActive(false);
                }
            }

            int[] reverseArrowIndices = variant.reverseArrowIndices;
            if (reverseArrowIndices.Length > 0)
            {
                for (int i = 0; i < reverseArrowIndices.Length; i++)
                {
                    // These indices address extraColliders, reversing the TrackArrow found under
                    // each.
                    extraColliders[reverseArrowIndices[i]].GetComponentInChildren<TrackArrow>().Reverse();
                }
            }
        }
    }

    public void Disable()
    {
        foreach (TrackPath path in paths)
        {
            path.Toggle(false);
        }
    }

    public Transform[] GetPoints()
    {
        return points;
    }

    [Serializable]
    public class TrackPathVariant
    {
        public TrackPathVariantPart[] pathParts;
        public int[] collidersIndices;
        public int[] reverseArrowIndices;
    }

    [Serializable]
    public class TrackPathVariantPart
    {
        public int index;
        public bool reverse;
    }
}
