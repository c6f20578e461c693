using System;
using System.Linq;
using MIVEFEN.Notifications.Internal;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs that run through the plugin stand-ins: start-up's privacy policy and entry ad (1), the store (11),
/// the rating prompt (22) and the reminders (23).
/// </summary>
public class PluginTests
{
	const string policyShown = "PrivacyPolicyText: PRIVACY POLICY";
	const string raterShown = "HOW WOULD YOU RATE THE GAME?";

	static void LoaderGone()
	{
		Assert.True(Player.RunUntil(() => Loader.instance == null && MenuControl.instance != null, 30), Game.Errors());
	}

	static ShopData ShopItem(Func<ShopData, bool> match)
	{
		return DataManager.Instance.shopDataManager.shopItems.First(s => !s.isVideo && match(s));
	}

	[Fact]
	public void StartClosesPrivacyPolicyByTapOrBackKeyAndSkipsEntryAd()
	{
		Game.Start();
		Assert.True(Player.RunUntil(() => Game.Screen().Contains(policyShown), 30), Game.Errors());
		Game.Tap("PrivacyPolicy");
		LoaderGone();
		Assert.False(AdManager.IsInterstitialReady());

		// Once accepted it never shows again.
		Game.Start(keepPrefs: true);
		Assert.True(Player.RunUntil(() => Game.Screen().Contains(policyShown) || Loader.instance == null, 30), Game.Errors());
		Assert.DoesNotContain(policyShown, Game.Screen());

		Game.Start();
		Assert.True(Player.RunUntil(() => Game.Screen().Contains(policyShown), 30), Game.Errors());
		Player.Key(KeyCode.Escape);
		LoaderGone();
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void StorePurchaseAnswersUnpaidUnlessPaidAndRestoreUnlocks()
	{
		Game.ToMenu();
		ShopData gold = ShopItem(s => s.IsSoftCurrency() && !s.disablesAds);
		int goldBefore = PlayerData.Gold;
		StoreManager.PurchaseItem(gold.id);
		Assert.Equal(1, SessionInfo.GetIAPFailedTimes(gold.id));
		Assert.Equal(goldBefore, PlayerData.Gold);
		Assert.False(StoreManager.IsLocked);
		Assert.StartsWith("$", StoreManager.GetPriceStringFor(gold.id));

		Unibiller.SetPaidForTests(true);
		StoreManager.PurchaseItem(gold.id);
		Assert.Equal(goldBefore + gold.softReward, PlayerData.Gold);
		ShopData vip = ShopItem(s => !s.IsSoftCurrency() && !s.disablesAds);
		int vipBefore = PlayerData.Vip;
		StoreManager.PurchaseItem(vip.id);
		Assert.Equal(vipBefore + vip.hardReward, PlayerData.Vip);
		Assert.False(PlayerData.IsPremium());
		StoreManager.PurchaseItem(ShopItem(s => s.disablesAds).id);
		Assert.True(PlayerData.IsPremium());

		StoreManager.IsLocked = true;
		Unibiller.restoreTransactions();
		Assert.False(StoreManager.IsLocked);
		Assert.Equal("", Game.Errors());
	}

	static void WinRace()
	{
		SessionInfo.AddGameCount();
		SessionInfo.AddGameBalance();
	}

	[Fact]
	public void RatingPromptShownWhenRulesHoldAndAnswersRemembered()
	{
		// Session 1: never asked in the first session.
		Game.ToMenu();
		WinRace();
		StandardRater.TryShowing(0);
		Game.Wait(0.1f);
		Assert.DoesNotContain(raterShown, Game.Screen());

		// Session 2: asked after a won race, once; the mid answer thanks and waits three sessions.
		Game.ToMenu(keepPrefs: true);
		StandardRater.TryShowing(0);
		Game.Wait(0.1f);
		Assert.DoesNotContain(raterShown, Game.Screen());
		WinRace();
		StandardRater.TryShowing(0);
		Game.Wait(0.1f);
		Assert.Contains(raterShown, Game.Screen());
		Game.Tap("midAction");
		Assert.Contains("THANKS!", Game.Screen());
		Assert.DoesNotContain(raterShown, Game.Screen());
		for (int session = 3; session <= 5; session++)
		{
			Game.ToMenu(keepPrefs: true);
			WinRace();
			StandardRater.TryShowing(0);
			Game.Wait(0.1f);
			Assert.Equal(session == 5, Game.Screen().Contains(raterShown));
		}

		// The back key answers No, for good.
		Player.Key(KeyCode.Escape);
		Game.Wait(0.1f);
		Assert.DoesNotContain(raterShown, Game.Screen());
		Game.ToMenu(keepPrefs: true);
		WinRace();
		Assert.False(StandardRater.Instance.CanShow("show_apprater_1"));
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void ReminderScheduledOnPauseOrFocusLossClearedOnResumeAskedOnce()
	{
		Game.ToMenu();
		Assert.Empty(Notifications.Scheduled);
		Player.SendApplicationPause(true);
		Player.SendApplicationFocus(false);
		Assert.Equal(2, Notifications.Scheduled.Count);
		Notification first = Notifications.Scheduled[0];
		Assert.Equal("Long time no see!", first.androidTitle);
		Assert.Equal(DateTime.Today.AddDays(7).AddHours(17), first.date);
		Assert.Equal(first.date.AddDays(7), Notifications.Scheduled[1].date);
		Player.SendApplicationFocus(true);
		Assert.Empty(Notifications.Scheduled);

		Notifications.Instance.AskForNotifs();
		Notifications.Instance.AskForNotifs();
		Assert.Equal(2, Notifications.Scheduled.Count);
		Game.ToMenu(keepPrefs: true);
		Notifications.Instance.AskForNotifs();
		Assert.Empty(Notifications.Scheduled);
		Assert.Equal("", Game.Errors());
	}
}
