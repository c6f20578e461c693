/*
 * Tracks nitro fuel as a count of fixed physics steps, drained one step per Tick call and topped
 * up by the Refill methods, each of which caps it at a full load. Activate turns the boost on only
 * while fuel remains. Turning it on or off tells the drivetrain and switches the flame objects and
 * particles, and Tick switches it off itself when fuel runs out.
 */
using UnityEngine;

public class Nitro : MonoBehaviour
{
    private Drivetrain dt;
    private float timePerTank = 5.0f;
    private int tankCount = 4;
    public float maxSpeedIncrease = 50.0f;	//m/s	
    public GameObject[] fires= new GameObject[4];
    public ParticleSystem[] particles = new ParticleSystem[4];
    public bool on = false;
    private int maxTicks;
    private int ticks;
    private int ticksPerTank;

    public float MaxTime { get { return tankCount * timePerTank; } }
    public float TimePerTank { get { return timePerTank; } }
    public int TankCount { get { return tankCount; } }
    public float TimeLeft { get { return ((float)ticks / ticksPerTank) * timePerTank; } }
    public float FillPercent { get { return ((float)ticks / maxTicks); } } // between 0 and 1

    void Awake()
    {
        dt = GetComponent<Drivetrain>();
    }

    void Start()
    {
        CalcTicks();
    }

    void CalcTicks()
    {
        // With 5 seconds per tank and a 0.02 fixed step, each tank holds 250 ticks and four tanks
        // hold 1000; every recalculation starts full.
        ticksPerTank = (int)(timePerTank / Time.fixedDeltaTime);
        maxTicks = ticksPerTank * tankCount;
        ticks = maxTicks;
    }

    public void LoadParams(CarParams carParams)
    {
        NitroParams nParams = carParams.nitroParams;
        maxSpeedIncrease = nParams.maxSpeed / carParams.dataSpeedFactor; // convert value in data to unity model
        tankCount = nParams.tanks;
        timePerTank = nParams.timePerTank;
        CalcTicks();
    }

    void Toggle(bool enable)
    {
        on = enable;

        if (enable)
            dt.NitroStarted();
        else
            dt.NitroStopped();

        foreach (ParticleSystem ps in particles)
        {
            if (enable)
                ps.Play();
            else
                ps.Emit(10);
        }

        foreach (GameObject go in fires)
        {
            go.SetActive(enable);
        }
    }

    public bool Activate()
    {
        if (CanFire())
        {
            Toggle(true);
            return true;
        }
        return false; // Not enough juice
    }

    public void Deactivate()
    {
        Toggle(false);
    }

    public bool CanFire()
    {
        return ticks > 0;
    }

    public void Tick()
    {
        // Fuel can reach zero or below here; CanFire then stays false until a refill.
        ticks--;

        if (ticks <= 0)
        {
            Toggle(false);
        }
    }

    public void Refill()
    {
        ticks = maxTicks;
    }

    public void RefillTime(float time)
    {
        // Time is converted to steps and truncated, then capped at a full load.
        ticks += (int)(time / Time.fixedDeltaTime);
        if (ticks > maxTicks)
            ticks = maxTicks;
    }

    public void RefillPerc(float percentage)
    {
        ticks += (int)(maxTicks * percentage);
        if (ticks > maxTicks)
            ticks = maxTicks;
    }

    public void RefillTanks(int tanks)
    {
        ticks += tanks * ticksPerTank;
        if (ticks > maxTicks)
            ticks = maxTicks;
    }

    public string GetDebugString()
    {
        if (ticksPerTank > 0)
            return (ticks / ticksPerTank).ToString("d") + "/" + (ticks * Time.fixedDeltaTime).ToString("f2");
        return "Not init'd";
    }

}
