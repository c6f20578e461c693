/*
 * Keeps a shadow object on the track surface under its car, lying flat and turned to the car's
 * heading.
 */
using UnityEngine;

public class CarShadow : MonoBehaviour 
{
	Transform tf;
	public Transform carTransform;
	Vector3 offset;

	int trackMask;

	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}

	public void SetForCar(Transform carTransform)
	{
		this.carTransform = carTransform;
	}

	#region Monobehaviour

	void Awake()
	{
		tf = transform;

		trackMask = 1 << LayerMask.NameToLayer("Track");
	}

	void Update()
	{
		RaycastHit hitInfo;
		// The ray starts 1 unit above the car, reaches 20 units down and hits only the Track
		// layer. On a miss the shadow stays where it was last placed.
		if (Physics.Raycast(carTransform.position + Vector3.up, -Vector3.up, out hitInfo, 20, trackMask))
		{
			// The shadow is lifted 0.02 off the hit point, and x rotation 90 lays it flat on the
			// ground.
			tf.position = hitInfo.point + Vector3.up * 0.02f;
			tf.eulerAngles = new Vector3(90, carTransform.eulerAngles.y, 0);
		}
	}

	#endregion
}
