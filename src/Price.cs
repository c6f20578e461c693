using System;

/// <summary>
/// A cost in gold (soft currency) and VIP (hard currency); both zero means free.
/// </summary>
[Serializable]
public class Price
{
    public int gold;
    public int vip;

    public Price() { }

    public Price(int gold, int vip)
    {
        this.gold = gold;
        this.vip = vip;
    }

    public static Price WithVip(int vip)
    {
        return new Price(0, vip);
    }

    public int Gold { get { return gold; } }
    public int Vip { get { return vip; } }

    public bool HasGoldPrice() { return gold > 0; }
    public bool HasVipPrice() { return vip > 0; }
    public bool HasBothPrices() { return HasGoldPrice() && HasVipPrice(); }
    public bool HasNoPrices() { return !HasGoldPrice() && !HasVipPrice(); }
}
