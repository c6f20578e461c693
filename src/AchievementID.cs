/// <summary>
/// Achievement keys; the Tier gold values are reached by adding a mode index.
/// </summary>
public enum AchievementID
{
    FirstGold,
    Tier1Gold,
    Tier2Gold,
    Tier3Gold,
    Tier4Gold,
    AllGold,
    NoDamage1,
    NoDamage5,
    NoDamage10,
}
