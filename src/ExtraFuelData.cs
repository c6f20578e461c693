using System;

/// <summary>
/// Per fuel level: seconds to refill one unit of fuel, and the price to fill up instead of waiting.
/// </summary>
[Serializable]
public class ExtraFuelData
{
    public int refillSeconds;
    public Price skipRefillPrice;

    public ExtraFuelData(int refillSeconds, Price skipRefillPrice)
    {
        this.refillSeconds = refillSeconds;
        this.skipRefillPrice = skipRefillPrice;
    }
}
