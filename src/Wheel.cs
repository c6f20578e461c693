using UnityEngine;

public class Wheel : MonoBehaviour {
	public Transform model;
	public WheelCollider col;
	public bool canSteer;
	Vector3 initialPosition;
	Vector3 modelPosition;
	Quaternion initialModelRotation;
	public Skidmarks skids;
	bool skidEnabled;
	float skidIntensity = 0.0f;
	public float scaleFactor = 0.0f; // used to scale down rotation of wheel model when land.
	float forwardRotAngle;
    public Vector3 groundNormal;
    int lastSkid = -1;

	public void Init()
	{
		if(!col)
			col = GetComponent<WheelCollider>();
		
		initialPosition = model.localPosition;
		initialModelRotation = model.localRotation;
	}
	
	public void UpdateRotations(float lateralAngle, float forwardAngle)
	{ // gimbal lock fudges between these rotation pieces by exaggerating rotation b/w other axes... 
        forwardRotAngle += forwardAngle;
        // Spin is wrapped into 0 to 360 so the accumulated angle never grows without bound.
        forwardRotAngle = Mathf.Repeat(forwardRotAngle, 360);
		if(canSteer)
		{
            // Steered wheels rebuild their rotation from spin and steer angle on every call. Fixed
            // wheels just rotate by the step.
            model.localRotation = Quaternion.Euler(forwardRotAngle, lateralAngle, 0.0f) * initialModelRotation;
		}
		else
			model.Rotate(forwardAngle, 0, 0, Space.Self);
	}

	public void SetSkidIntensity(float skidIntensity)
	{
		this.skidIntensity = skidIntensity;
	}

	public void SetSkid(Skidmarks skid)
	{
		skids = skid;
		skidEnabled = true;
		lastSkid = -1;
	}

	public void RemoveSkid()
	{
		if (skids)
			Destroy(skids.gameObject);
		// Cleared so Update stops adding marks once the skidmark object is gone.
		skidEnabled = false;
	}

	void Update()
	{
        // We reimplement our own grounding also because accurate grounding requires an extra FixedUpdate cycle.
        WheelHit wheelHit;
        if (col.GetGroundHit(out wheelHit))
        {
            if (skidEnabled)
            {
                // Passing back the last index lets consecutive marks join. It starts at -1.
                lastSkid = skids.AddSkidMark(wheelHit.point, wheelHit.normal, skidIntensity , lastSkid);
            }
            // Keeps the last contact normal while the wheel is off the ground.
            groundNormal = wheelHit.normal;
        }
        else
        {
            // A mark after the wheel lands starts a new strip.
            lastSkid = -1;
            HeightResetUpdate(); 
        }
	}

	public void HeightResetUpdate()
	{
		// reset model back to where it should be when there's no ground below it.
		model.localPosition = Vector3.Lerp(model.localPosition, initialPosition, 0.2f);
	}
}
