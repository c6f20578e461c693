/*
 * A top bar showing gold, VIP, level and XP progress, kept in step with PlayerData through its
 * ChangedEvent. Updates animate while the bar is showing and apply instantly otherwise. The last
 * seen XP and level decide whether the XP bar moves. The shop button is visible only while the
 * shop is allowed and no reward window is shown.
 */
using UnityEngine;

public class PlayerInfoBar : MonoBehaviour
{
    public bool isShowing;

    public static PlayerInfoBar instance;

    public PlayerInfoBarItem goldDisplay;
    public PlayerInfoBarItem vipDisplay;
    public PlayerInfoBarItem levelDisplay;

    public ProgressBar xpBarDisplay;

    public GameObject shopButton;

    bool isRewardWindowShown;

    int lastXP;
    int lastLevel;

    #region Initialization

    public void Init()
    {
        // Publishes this bar as the static instance that panes use; Init must run before they
        // touch it.
        instance = this;
    }

    void Awake()
    {
        // Matches the flag to the scene state, so a bar placed active counts as showing.
        isShowing = gameObject.activeSelf;
    }

    void Start()
    {
        RefreshImmediate();

        lastXP = PlayerData.Xp;
        lastLevel = PlayerData.Level;

        // Subscribed after the baselines are set; OnDestroy removes the handler.
        PlayerData.ChangedEvent += Refresh;
    }

    void OnDestroy()
    {
        PlayerData.ChangedEvent -= Refresh;
    }

    #endregion

    #region Refresh

    void Refresh()
    {
        if (isShowing)
        {
            RefreshAnimated();
        }
        else
        {
            RefreshImmediate();
        }

        lastXP = PlayerData.Xp;
        lastLevel = PlayerData.Level;
    }

    void RefreshImmediate()
    {
        goldDisplay.SetImmediate(PlayerData.Gold);
        vipDisplay.SetImmediate(PlayerData.Vip);
        // Shown one higher than the stored level, so level 0 displays as 1.
        levelDisplay.SetImmediate(PlayerData.Level + 1);
        xpBarDisplay.SetImmediate(PlayerData.LevelProgress);
    }

    void RefreshAnimated()
    {
        goldDisplay.SetAnimated(PlayerData.Gold);
        vipDisplay.SetAnimated(PlayerData.Vip);
        levelDisplay.SetAnimated(PlayerData.Level + 1);
        if (PlayerData.Xp != lastXP || PlayerData.Level != lastLevel)
        {
            // Adds the number of levels gained so the target can run past the current level. For
            // example, going from level 2 to level 3 with progress 0.3 targets 1.3.
            xpBarDisplay.SetAnimated(PlayerData.LevelProgress + (PlayerData.Level - lastLevel));
        }
    }

    #endregion

    #region Show Hide

    public void Show()
    {
        isShowing = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        goldDisplay.StopAnimation();
        vipDisplay.StopAnimation();
        levelDisplay.StopAnimation();
        xpBarDisplay.StopAnimation(false);
        isShowing = false;
        gameObject.SetActive(false);
    }

    #endregion

    #region Shop

    bool isShopAllowed = true;
    public bool IsShopAllowed
    {
        set
        {
            isShopAllowed = value;

            RefreshShopButton();
        }
    }

    public bool IsRewardWindowShown
    {
        set
        {
            isRewardWindowShown = value;

            RefreshShopButton();
        }
    }

    void ToggleShopButton(bool show)
    {
        shopButton.SetActive(show);
    }

    #endregion

    #region Actions

    void DebugExpAction()
    {
        PlayerData.AddExp(200);
    }

    void ShopAction()
    {
        MenuControl.instance.ShowShop();
    }

    void RefreshShopButton()
    {
        ToggleShopButton(isShopAllowed &&
                         !isRewardWindowShown);
    }

    #endregion
}
