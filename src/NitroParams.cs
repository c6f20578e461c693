/// <summary>
/// Nitro values at the racer's levels: speed added, tank count and seconds per tank.
/// </summary>
public class NitroParams
{
    public float maxSpeed;
    public int tanks;
    public float timePerTank;
}
