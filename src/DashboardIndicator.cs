/*
 * Base type for dashboard gauges; each subclass maps a progress value onto its own visual.
 */
using UnityEngine;

public abstract class DashboardIndicator : MonoBehaviour {

	public abstract void SetProgress(float progress);
}
