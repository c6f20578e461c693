/*
 * Probes the track with raycasts to decide whether the car is on the ground, which surface normal
 * to align to, and whether a wall lies to either side. Init must run first to cache the layer
 * masks, components and probe distances. FindGround keeps airborne and flipped timers across
 * calls, reporting landings and asking for a reset after a long time with no track below.
 * SweepSidesForWalls hands the nearest side wall hit to the drivetrain.
 */
using UnityEngine;

public class Sensors : MonoBehaviour {
	private Rigidbody rb;
	private Transform tf;
	private Car car;
	private Drivetrain dt;
	
	public Transform proxSensorLeft;
	public Transform proxSensorRight;
	public Transform proxSensorFront;
    public Transform proxSensorCenter;
	public Transform carAxis;
	public Transform carBottomPoint;
	public Transform carForwardBottomPoint;
	
	private int groundHitMask;
	private int wallHitMask;

    public bool isNearGround = false;
    public Vector3 groundHit;
	public bool isGroundBelow = false;
	
	private float groundSearchDistance = 2.0f;
	private float forwardGroundSearchDistance = 2.0f;
	
	public Vector3 groundNormal = -Physics.gravity;
	public Vector3 groundCross = Vector3.forward;
	public float timeAirborne = 0.0f;
	public float timeFlipped = 0.0f;
	
	public void Init()
	{
		groundHitMask = (1 << LayerMask.NameToLayer("Track"));
		wallHitMask = (1 << LayerMask.NameToLayer("TrackWalls"));
		
	    rb = rigidbody;
		tf = transform;
		dt = GetComponent<Drivetrain>();
		car = GetComponent<Car>();
		
		// Probe reach is the axis-to-bottom height in local space times the x scale, so the
		// downward ray just reaches the car's bottom.
		groundSearchDistance = (carAxis.localPosition.y - carBottomPoint.localPosition.y) * tf.localScale.x;
		forwardGroundSearchDistance = carForwardBottomPoint.localPosition.z * tf.localScale.x;
	}
	
	public bool FindGround()
	{
		RaycastHit bottomCenterHit;
		
		if(Physics.Raycast(carAxis.position, -tf.up, out bottomCenterHit, groundSearchDistance, groundHitMask))
		{
            groundHit = bottomCenterHit.point;
            groundNormal = bottomCenterHit.normal;
			RaycastHit frontCenterHit;
			
			// A front hit on track counts only if its normal is within 33 degrees of the ground
			// below; the two normals are then averaged.
			if(Physics.Raycast(proxSensorFront.position, proxSensorFront.forward, out frontCenterHit, 
				forwardGroundSearchDistance, groundHitMask) && Vector3.Angle(groundNormal, frontCenterHit.normal) < 33.0f)
			{
				groundNormal = groundNormal + frontCenterHit.normal;
				groundNormal = groundNormal.normalized;
				isNearGround = true;
				if(dt.drawDebugLines)
					Debug.DrawRay(frontCenterHit.point, frontCenterHit.normal * 3, Color.green);
			}
			else if(Physics.Raycast(proxSensorFront.position, proxSensorFront.forward, out frontCenterHit, 
				forwardGroundSearchDistance, wallHitMask))
			{
				// A wall straight ahead also counts as near ground but leaves the ground normal as
				// the one below.
				isNearGround = true;
				if(dt.drawDebugLines)
					Debug.DrawRay(frontCenterHit.point, frontCenterHit.normal * 3, Color.magenta);
			}
			else
			{
				isNearGround = false;
				if(dt.drawDebugLines)
					Debug.DrawRay(carForwardBottomPoint.position, proxSensorFront.forward, Color.red);
			}
			groundCross = Vector3.Cross(groundNormal, -tf.right).normalized;
			// Airborne time is cleared only when near ground; a landing after more than 0.2 s is
			// reported first.
			if(isNearGround)
			{ // when we land.
				if(timeAirborne > 0.2f)
				{
					car.CarLanded(timeAirborne);
				}
				timeAirborne = 0.0f;
			}
			
			if(dt.drawDebugLines)
				Debug.DrawRay(bottomCenterHit.point, bottomCenterHit.normal * 3, Color.green);
		}
		else
		{
            isNearGround = false;
			
            // With no track within reach, the normal falls back to straight up, at gravity's
            // length rather than unit length.
            groundNormal = -Physics.gravity;
			groundCross = Vector3.Cross(groundNormal, -tf.right).normalized;
			timeAirborne += Time.deltaTime;
			isGroundBelow = Physics.Raycast(carAxis.position, -tf.up, 100.0f, groundHitMask);
			
			// The flip timer runs only when no track is found even 100 units below; after 2 s the
			// car is reset.
			if(!isGroundBelow)
			{
				timeFlipped += Time.deltaTime;
				if(timeFlipped > 2.0f)
				{
					car.ResetMe();
					timeFlipped = 0.0f;
				}
			}
			else
			{
				timeFlipped = 0.0f;
			}
			
			if(dt.drawDebugLines)
				Debug.DrawRay(carAxis.position, -tf.up * 15, Color.red);
		}
		
		if(dt.drawDebugLines)
			Debug.DrawRay(carAxis.position, groundNormal * 10, Color.blue);

		return isNearGround;
	}
	
	public void SweepSidesForWalls()
	{
		Vector3 m_vel = rb.velocity;
		
		// At 30 m/s and a 0.02 s frame the rays reach max(2, 120) * 0.02 = 2.4 units; the clamp
		// keeps at least 0.01.
		float sweepLength = Mathf.Clamp(Mathf.Max(2,m_vel.magnitude*4)*Time.deltaTime, 0.01f, float.MaxValue);
		
		RaycastHit leftHit;
		bool leftRayContact = Physics.Raycast(proxSensorLeft.position, proxSensorLeft.forward, out leftHit, sweepLength, wallHitMask);
		
		RaycastHit rightHit;
		bool rightRayContact = Physics.Raycast(proxSensorRight.position, proxSensorRight.forward, out rightHit, sweepLength, wallHitMask);

		if(leftRayContact && rightRayContact)
		{
			if(leftHit.distance < rightHit.distance)
				dt.WillHitWall(leftHit);
			else
				dt.WillHitWall(rightHit);
		}
		else if(leftRayContact)
		{
			dt.WillHitWall(leftHit);
		}
		else if(rightRayContact)
		{
			dt.WillHitWall(rightHit);
		}
	}
}
