/*
 * Shows segment i when progress exceeds 1 - i/count; with four segments, progress 0.6 lights
 * indices 2 and 3.
 */
using UnityEngine;

public class LineDashboardIndicator : DashboardIndicator {

	public GameObject[] lineSegments;

	public override void SetProgress(float progress) {
		for(int i = 0; i < lineSegments.Length; i++) {
			lineSegments[i].SetActive(1f - ((float)i / lineSegments.Length) < progress);
		}
	}
}
