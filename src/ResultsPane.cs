/*
 * Shows the finished race's standings, reward and congratulations, and claims the reward when the
 * player leaves. WillShow fills one row per racer in results order, switching to checkpoint counts
 * and goal tiers for checkpoint races. Back claims once, waiting for an interstitial ad to close
 * when one is expected. The pane refuses to hide until that claim has started.
 */
using UnityEngine;

public class ResultsPane : Pane
{
    public ResultsPaneItem[] resultItems;

    public ResultsPaneReward rewardDisplay;
    Reward reward;

    public GameObject congratsObject;
    public GameObject loadingObject;

    public TextMesh variableLabel;
    public ResultsGoalTiers goalTiers;

    bool rewardsClaimed;

    #region Show Hide

    public override void Init()
    {
        base.Init();
    }

    protected override void WillShow()
    {
        base.WillShow();

        // The shop button stays hidden for the whole results screen; WillHide restores it.
        PlayerInfoBar.instance.IsShopAllowed = false;

        if (RaceData.IsCurrentFinished())
        {
            RaceData raceData = RaceData.current;
            RaceResult[] results = raceData.racerResults;

            if (raceData.raceType != RaceType.Checkpoints)
            {
                for (int i = 0; i < raceData.RacerCount; i++)
                {
                    RaceResult result = results[i];
                    // Rows follow the results order, and each row looks up its racer through
                    // racerID.
                    RacePlayerData player = raceData.racers[result.racerID];
                    // In elimination races, every row after the first reads Eliminated, even if
                    // that racer was destroyed.
                    if (raceData.raceType == RaceType.Elimination && i != 0)
                    {
                        resultItems[i].Show(i, player.name, "Eliminated", player.carParams.displayName, player.carParams.upgradeCount, result.cancelled);
                    }
                    else if (result.destroyed)
                    {
                        resultItems[i].Show(i, player.name, "Destroyed", player.carParams.displayName, player.carParams.upgradeCount, result.cancelled);
                    }
                    else
                    {
                        resultItems[i].Show(i, player.name, result.time, player.carParams.displayName, player.carParams.upgradeCount, result.cancelled);
                    }
                }
            }
            else
            {
                for (int i = 0; i < raceData.RacerCount; i++)
                {
                    RaceResult result = results[i];
                    RacePlayerData player = raceData.racers[result.racerID];

                    resultItems[i].ShowWithGoal(i, player.name, result.otherGoalCount, player.carParams.displayName, player.carParams.upgradeCount, result.cancelled);
                }

                // change 'time' label to 'checkpoint'
                SetLabelsForCheckpoints();

                // Goal tiers
                Goal goal = raceData.map.goal;
                // Assumes the goal defines at least three steps.
                goalTiers.Show(goal.steps[0].value.ToString(), goal.steps[1].value.ToString(), goal.steps[2].value.ToString());
            }

            // Hide extra items
            for (int i = raceData.RacerCount; i < resultItems.Length; i++)
            {
                // Rows beyond the racer count are hidden; with 4 racers and 6 rows, rows 4 and 5
                // are hidden.
                resultItems[i].Hide();
            }

            // Reward
            reward = raceData.GetTotalReward();
            rewardDisplay.Set(reward);

            // Congrats
            SetCongrats(raceData);

            StandardRater.TryShowing(0);
        }
    }

    protected override void ShowFinished()
    {
        base.ShowFinished();
    }

    void SetLabelsForCheckpoints()
    {
        variableLabel.text = "Checkpoints";
    }

    void SetCongrats(RaceData raceData)
    {
        if (raceData.raceType != RaceType.Checkpoints)
        {
            // The banner shows only when the first result belongs to racer ID 0.
            bool playerWon = raceData.racerResults[0].racerID == 0;
            congratsObject.SetActive(playerWon);
        }
        else
        {
            congratsObject.SetActive(false);
        }
    }

    #endregion

    #region Collection

    void Claim()
    {
        RaceData raceData = RaceData.current;

        // In trial mode the reward is still granted, but it is not marked collected and no
        // cooldown starts. The map is saved either way.
        if (!MenuControl.isTrial)
        {
            raceData.MarkRewardAsCollected();
            raceData.map.StartCooldown();
        }

        raceData.map.Save();

        PlayerData.AddReward(reward);

        if (!MenuControl.isTrial)
        {
            AchievementManager manager = DataManager.Instance.achievementManager;
            manager.CheckForTrophies();

            if (!RaceData.current.playerReceivedAnyDamage)
            {
                manager.IncrementNoDamageRaces();
            }
        }
    }

    #endregion

    #region Actions

    void ContinueAction()
    {
        Back();
    }

    public override bool CanHide()
    {
        // Blocks hiding until Back has run. PrepareToHide calls Back, so a forced navigation still
        // claims the reward.
        return base.CanHide() &&
               rewardsClaimed;
    }

    public override void PrepareToHide()
    {
        base.PrepareToHide();

        Back();
    }

    protected override void Back()
    {
        // Back runs once; a second Continue or a later PrepareToHide would claim again.
        if (rewardsClaimed)
            return;
        rewardsClaimed = true;

        // Subscribed before the check so that a closing interstitial triggers the claim; AfterAd
        // unsubscribes again.
        AdManager.InterstitialClosed += AfterAd;

        if (AdManager.Instance.CameBackFromGame())
        {
            // While an ad is expected, only the loading indicator shows, and the claim waits for
            // InterstitialClosed.
            loadingObject.SetActive(true);
        }
        else
        {
            AfterAd();
        }
    }

    void AfterAd()
    {
        AdManager.InterstitialClosed -= AfterAd;

        // The claim runs before MenuControl is told the results screen was left.
        Claim();
        MenuControl.instance.LeftResults();
    }

    protected override void WillHide()
    {
        PlayerInfoBar.instance.IsShopAllowed = true;

        base.WillHide();
    }

    #endregion
}
