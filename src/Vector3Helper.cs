using UnityEngine;

public static class Vector3Helper
{
	/// <summary>
	/// The angle from one vector to another in degrees, positive when clockwise about the axis.
	/// </summary>
	public static float AngleSigned(Vector3 from, Vector3 to, Vector3 axis)
	{
		float angle = Vector3.Angle(from, to);
		return Vector3.Dot(axis, Vector3.Cross(from, to)) < 0 ? -angle : angle;
	}
}
