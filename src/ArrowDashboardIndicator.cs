/*
 * Rotates the needle about its local Z axis, going linearly from minAngle at progress 0 to
 * maxAngle at progress 1.
 */
using UnityEngine;

public class ArrowDashboardIndicator : DashboardIndicator {

	public Transform model;
	public float minAngle;
	public float maxAngle;

	public override void SetProgress(float progress) {
		model.SetLocalEulerZ(minAngle + (maxAngle - minAngle) * progress);
	}
}
