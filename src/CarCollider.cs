using UnityEngine;

public class CarCollider : MonoBehaviour 
{
	public Car car;

	BoxCollider col;
	Vector3 scale;
	Vector3 pos;

	public float baseWidth;
	public float deltaWidth = 0.4f;
	public float maxAngle = 25.0f;
	public float deltaPos = 0.2f;

	void Start()
	{
		col = GetComponent<BoxCollider>();
		scale = col.size;
		pos = col.center;
	}

	public void SetTiltAngle(float angle)
	{
		// For example, a 12.5° tilt with maxAngle 25 gives factor 0.5. The width grows by 0.2 and
		// the centre shifts by -0.1.
		float factor = Mathf.Clamp(angle / maxAngle, -1, 1);

		scale.z = baseWidth + deltaWidth * Mathf.Abs(factor);
		col.size = scale;

		pos.z = -deltaPos * factor;
		col.center = pos;
	}
}
