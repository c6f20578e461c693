/*
 * Holds one achievement's text, reward and progress, and stores the completed and claimed flags in
 * PlayerPrefs under keys built from its id. The manager marks it completed, and Claim pays the
 * reward only after that, and only once.
 */
using UnityEngine;

public class Achievement : MonoBehaviour
{
    public AchievementID id;
    public int order;
    public string title;
    public string description;
    public Reward reward = new Reward(0, 0, 0);
    public bool completed;
    public bool rewardClaimed;

    /// <summary>
    /// An enum concatenates as its name, so the keys read like AchievementFirstGoldCompleted.
    /// </summary>
    string SaveKey { get { return "Achievement" + id; } }

    /// <summary>
    /// Pays the reward of a completed achievement, once.
    /// </summary>
    public void Claim()
    {
        if (completed && !rewardClaimed)
        {
            // The flag is set and saved before paying, so a repeated call finds the achievement
            // claimed.
            rewardClaimed = true;
            Save();
            PlayerData.AddReward(reward);
            AchievementManager.NotifyClaimed();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetInt(SaveKey + "Completed", completed ? 1 : 0);
        PlayerPrefs.SetInt(SaveKey + "Claimed", rewardClaimed ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        completed = PlayerPrefs.GetInt(SaveKey + "Completed", 0) == 1;
        rewardClaimed = PlayerPrefs.GetInt(SaveKey + "Claimed", 0) == 1;
    }
}
