/*
 * A reward of gold, VIP and experience, Serializable with public fields so Unity can serialize
 * them.
 */
using System;

[Serializable]
public class Reward
{
    public int gold;
    public int vip;
    public int exp;

    public Reward(int gold, int vip, int exp)
    {
        this.gold = gold;
        this.vip = vip;
        this.exp = exp;
    }

    public int Gold { get { return gold; } }
    public int Vip { get { return vip; } }
    public int Exp { get { return exp; } }

    /// <summary>
    /// True only when all three amounts are zero.
    /// </summary>
    public bool IsEmpty()
    {
        return gold == 0 && vip == 0 && exp == 0;
    }
}
