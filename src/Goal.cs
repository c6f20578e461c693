using System;

/// <summary>
/// A map's goal: steps from gold down to bronze, each paying its reward once, when collected.
/// </summary>
[Serializable]
public class Goal
{
    public GoalType type;
    public GoalStep[] steps = new GoalStep[0];

    /// <summary>
    /// The best trophy earned so far: that of the first collected step, as steps run from gold down.
    /// </summary>
    public GoalTrophy GetTrophy()
    {
        foreach (GoalStep step in steps)
        {
            if (step.collected)
            {
                return step.trophy;
            }
        }
        return GoalTrophy.None;
    }

    public Reward GetTotalNotEarnedReward()
    {
        int gold = 0, vip = 0, exp = 0;
        foreach (GoalStep step in steps)
        {
            if (!step.collected)
            {
                gold += step.reward.Gold;
                vip += step.reward.Vip;
                exp += step.reward.Exp;
            }
        }
        return new Reward(gold, vip, exp);
    }

    /// <summary>
    /// Collects the step of the trophy reached and every step of a lesser trophy.
    /// </summary>
    public void MarkCollected(GoalTrophy reached)
    {
        foreach (GoalStep step in steps)
        {
            if (reached != GoalTrophy.None && step.trophy != GoalTrophy.None && step.trophy >= reached)
            {
                step.collected = true;
            }
        }
    }

    /// <summary>
    /// One bit per collected step, as saved.
    /// </summary>
    public int CollectedMask
    {
        get
        {
            int mask = 0;
            for (int i = 0; i < steps.Length; i++)
            {
                mask |= steps[i].collected ? 1 << i : 0;
            }
            return mask;
        }
        set
        {
            for (int i = 0; i < steps.Length; i++)
            {
                steps[i].collected = (value & 1 << i) != 0;
            }
        }
    }

    [Serializable]
    public class GoalStep
    {
        public Reward reward;
        public GoalTrophy trophy;
        public int value;
        public bool collected;
    }
}
