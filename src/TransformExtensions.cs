/*
 * Helpers that set one component of a transform's position or Euler angles, reset its local pose,
 * or copy another transform's world pose. Each setter reads the Vector3, changes one component and
 * assigns it back, because the property returns a copy and setting a component on it directly does
 * not compile.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static void SetPositionX(this Transform transform, float x)
	{
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}

	public static void SetLocalPositionX(this Transform transform, float x)
	{
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
	}

	public static void SetLocalPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}

	public static void SetLocalPositionZ(this Transform transform, float z)
	{
		Vector3 position = transform.localPosition;
		position.z = z;
		transform.localPosition = position;
	}

	public static void SetEulerY(this Transform transform, float y)
	{
		// Unity reads Euler angles back in its own range, so the untouched x and z may come back
		// as equal but different numbers.
		Vector3 euler = transform.eulerAngles;
		euler.y = y;
		transform.eulerAngles = euler;
	}

	public static void SetLocalEulerX(this Transform transform, float x)
	{
		Vector3 euler = transform.localEulerAngles;
		euler.x = x;
		transform.localEulerAngles = euler;
	}

	public static void SetLocalEulerY(this Transform transform, float y)
	{
		Vector3 euler = transform.localEulerAngles;
		euler.y = y;
		transform.localEulerAngles = euler;
	}

	public static void SetLocalEulerZ(this Transform transform, float z)
	{
		Vector3 euler = transform.localEulerAngles;
		euler.z = z;
		transform.localEulerAngles = euler;
	}

	public static void ResetLocal(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Scale is not copied.
	/// </summary>
	public static void CopyPosRotFrom(this Transform transform, Transform source)
	{
		transform.position = source.position;
		transform.rotation = source.rotation;
	}
}
