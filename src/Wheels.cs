/*
 * Groups a car's wheels, up to four, passing skid mark, skid intensity and rotation calls to each
 * one and answering grounded queries across all of them or only the rear pair. Init must run
 * before the rest, since it builds the wheel array and initialises each wheel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wheels : MonoBehaviour {
	public Wheel wheelFL;
	public Wheel wheelFR;
	public Wheel wheelRL;
	public Wheel wheelRR;
	
	Wheel[] allWheels;
	float avgRadius;
	bool skidsEnabled;
    [SerializeField] private bool[] groundedStatuses; // for debugging.

    public Wheel this[int index] {
        get { return allWheels[index]; }
        set { allWheels[index] = value; }
    }

    public int WheelCount
    {
        get
        {
            return allWheels.Length;
        }
    }

	public void Init()
	{
		List<Wheel> ws = new List<Wheel>();
		if(wheelFL)
			ws.Add(wheelFL);
		if(wheelFR)
			ws.Add(wheelFR);
		if(wheelRL)
			ws.Add(wheelRL);
		if(wheelRR)
			ws.Add(wheelRR);
		
		// Unassigned slots are skipped, so indexer positions follow the order FL, FR, RL, RR among
		// the wheels present.
		allWheels = ws.ToArray();
        groundedStatuses = new bool[ws.Count];
		
		foreach(Wheel wheel in allWheels)
			wheel.Init();

        // The rotation radius comes from the front-left collider alone, so wheelFL must be
        // assigned.
        this.avgRadius = wheelFL.col.radius;		
	}

    void Update()
    {
        for (int i = 0; i < allWheels.Length; i++)
            groundedStatuses[i] = allWheels[i].col.isGrounded;
    }

	void AddSkidmarks()
	{
		for (int i = 0; i < allWheels.Length; ++i)
			allWheels [i].SetSkid (Skidmarks.CreateSkidmarks (gameObject.name, ProjectMaterials.skids, 0.02f));
	}

	void RemoveSkidmarks()
	{
		for (int i = 0; i < allWheels.Length; ++i)
			allWheels [i].RemoveSkid ();
	}

	public void ToggleSkids(bool enable)
	{
		// Skids are created or destroyed only on a change of state; repeated calls with the same
		// value do nothing.
		if (!enable && skidsEnabled)
			RemoveSkidmarks();
		else if (enable && !skidsEnabled)
			AddSkidmarks();
		skidsEnabled = enable;
	}

	public void SetSkidIntensity(float intensity)
	{
		for (int i = 0; i < allWheels.Length; ++i)
			allWheels [i].SetSkidIntensity (intensity);
	}

	public void UpdateRotations(float lateralAngle, float distanceTravelled)
	{
		// Converts distance to degrees of spin: 0.5 travelled on a radius of 0.25 is 2 radians,
		// about 114.6 degrees.
		float forwardAngle =  (180.0f * distanceTravelled) / (Mathf.PI * avgRadius);
		
		for(int i = 0; i < allWheels.Length; ++i)
			allWheels[i].UpdateRotations(lateralAngle, forwardAngle);
	}

	public bool AllOnGround()
	{
		bool allOnGround = true;
		for(int i = 0; i < allWheels.Length; ++i)
			allOnGround = allOnGround && allWheels[i].col.isGrounded;

		return allOnGround;
	}

	public bool AnyOnGround()
	{
		bool anyOnGround = false;
		for(int i = 0; i < allWheels.Length; ++i)
			anyOnGround = anyOnGround || allWheels[i].col.isGrounded;
		
		return anyOnGround;
	}

    public bool AllPowerWheelsOnGround()
    {
        // Only the rear wheels count as powered; a missing rear wheel is ignored, so with neither
        // present this returns true.
        bool allOnGround = true;
        if (wheelRL && !wheelRL.col.isGrounded)
            allOnGround = false;
        if (wheelRR && !wheelRR.col.isGrounded)
            allOnGround = false;

        return allOnGround;
    }

    public bool AnyPowerWheelOnGround()
    {
        bool any = false;
        if (wheelRL && wheelRL.col.isGrounded)
            any = true;
        if (wheelRR && wheelRR.col.isGrounded)
            any = true;

        return any;
    }

    public Vector3 GetWheelHitNormal()
    {
        Vector3 normal = new Vector3(0,0,0);
        for (int i = 0; i < allWheels.Length; ++i )
        {
            normal += allWheels[i].groundNormal;
        }
        // Unweighted mean of each wheel's last ground normal; a wheel off the ground keeps its
        // previous normal.
        return (normal / allWheels.Length).normalized;
    }
}
