/*
 * Widens the car's box collider and shifts its centre sideways in proportion to the tilt angle.
 * Start must run first to cache the collider.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour 
{
	public Car car;

	BoxCollider col;
	Vector3 size;
	Vector3 center;

	public float baseWidth;
	public float deltaWidth = 0.4f;
	public float maxAngle = 25.0f;
	public float deltaPos = 0.2f;

	void Start()
	{
		col = GetComponent<BoxCollider>();
		size = col.size;
		center = col.center;
	}

	public void SetTiltAngle(float angle)
	{
		// With maxAngle 25, an angle of 12.5 gives factor 0.5, so size.z becomes baseWidth + 0.2
		// and center.z becomes -0.1. Angles past 25 are clamped.
		float factor = Mathf.Clamp(angle / maxAngle, -1, 1);

		size.z = baseWidth + deltaWidth * Mathf.Abs(factor);
		col.size = size;

		center.z = -deltaPos * factor;
		col.center = center;
	}
}
