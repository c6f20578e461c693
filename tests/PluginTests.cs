using System;
using MIVEFEN.Notifications.Internal;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs that run through the plugin stand-ins: start-up's privacy policy and entry ad, the store,
/// the rating prompt and the reminders. The shop's taps and the prompt's High answer after the
/// results are played in MenuTests.
/// </summary>
public class PluginTests
{
	const string policyShown = "PrivacyPolicyText: PRIVACY POLICY";
	const string raterShown = "PopupText: HOW WOULD YOU RATE THE GAME?";

	static bool Shows(string text)
	{
		return Game.Screen().Contains(text);
	}

	static CarData Car(string id)
	{
		return DataManager.Instance.carDataManager.Find(id);
	}

	/// <summary>
	/// What a won race counts, then the results pane's call.
	/// </summary>
	static void WinRaceAndShowResults()
	{
		SessionInfo.AddGameCount();
		SessionInfo.AddGameBalance();
		StandardRater.TryShowing(0);
		Game.Wait(0.1f);
	}

	/// <summary>
	/// The app quits as the host ends it (Unity writes the prefs on quit) and starts again.
	/// </summary>
	static void Relaunch()
	{
		Player.SendApplicationQuit();
		PlayerPrefs.Save();
		Game.ToMenu(keepPrefs: true);
	}

	[Fact]
	public void BackKeyAcceptsPrivacyPolicyForGoodAndEntryAdIsSkipped()
	{
		Game.Start();
		Assert.True(Player.RunUntil(() => Shows(policyShown), 30), Game.Errors());
		Player.Key(KeyCode.Escape);
		// Connected, the loader waits at most 9 s for an entry ad, finds none ready and opens the menu.
		Assert.True(Player.RunUntil(() => Loader.instance == null && MenuControl.instance != null, 10), Game.Errors());
		Assert.True(AdManager.IsConnected() && !AdManager.IsInterstitialReady());

		Player.SendApplicationQuit();
		Game.Start(keepPrefs: true);
		Assert.True(Player.RunUntil(() => Shows(policyShown) || Loader.instance == null, 30), Game.Errors());
		Assert.True(Loader.instance == null, Game.Screen());
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void RemindersScheduledOnPauseOrFocusLossClearedOnResumeAskedOnce()
	{
		Game.ToMenu();
		Assert.Empty(Notifications.Scheduled);
		Player.SendApplicationFocus(false);
		Player.SendApplicationPause(true);
		Assert.Equal(2, Notifications.Scheduled.Count);
		Notification first = Notifications.Scheduled[0];
		Assert.Equal("Long time no see!", first.androidTitle);
		Assert.Equal(DateTime.Today.AddDays(7).AddHours(17), first.date);
		Assert.Equal(first.date.AddDays(7), Notifications.Scheduled[1].date);
		Player.SendApplicationFocus(true);
		Player.SendApplicationPause(false);
		Assert.Empty(Notifications.Scheduled);

		Notifications.Instance.AskForNotifs();
		Notifications.Instance.AskForNotifs();
		Assert.Equal(2, Notifications.Scheduled.Count);
		Player.SendApplicationPause(true);
		Assert.Equal(2, Notifications.Scheduled.Count);
		Player.SendApplicationPause(false);
		Assert.Empty(Notifications.Scheduled);
		Relaunch();
		Assert.Empty(Notifications.Scheduled);
		Notifications.Instance.AskForNotifs();
		Assert.Empty(Notifications.Scheduled);
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void StorePricesProductsFromTheSheetsCountsFailuresAndPaidCarsAndUpgradesFollowTheirAdFlags()
	{
		Game.ToMenu();
		Assert.Equal("$1.98", StoreManager.GetPriceStringFor("unlock_tier2"));
		Assert.Equal("$5.99", StoreManager.GetPriceStringFor("car4_buy"));
		StoreManager.PurchaseItem("car3_buy");
		StoreManager.PurchaseItem("car3_buy");
		Assert.Equal(2, SessionInfo.GetIAPFailedTimes("car3_buy"));
		Assert.False(Car("3").isOwned);
		// A restore in progress locks the store.
		StoreManager.IsLocked = true;
		StoreManager.PurchaseItem("car3_buy");
		Assert.Equal(2, SessionInfo.GetIAPFailedTimes("car3_buy"));
		StoreManager.IsLocked = false;

		Unibiller.SetPaidForTests(true);
		StoreManager.PurchaseItem("car1_upgrade");
		Assert.Equal(Car("1").GetMaxPower(), Car("1").GetCurrentPower());
		Assert.False(PlayerData.IsPremium());
		StoreManager.PurchaseItem("car3_buy");
		Assert.True(Car("3").isOwned);
		Assert.True(PlayerData.IsPremium());
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void RatingPromptWaitsForSecondSessionAndAWinShowsOncePerSessionMidWaitsThreeSessionsNoEndsIt()
	{
		Game.ToMenu();
		WinRaceAndShowResults();
		Assert.False(Shows(raterShown));

		Relaunch();
		StandardRater.TryShowing(0);
		Game.Wait(0.1f);
		Assert.False(Shows(raterShown));
		WinRaceAndShowResults();
		Assert.True(Shows(raterShown));
		Game.Tap("midAction");
		Assert.True(Shows("PopupText: THANKS!"));
		Assert.False(Shows(raterShown));
		Game.Tap("ConfirmAction");
		WinRaceAndShowResults();
		Assert.False(Shows(raterShown));

		for (int session = 3; session <= 5; session++)
		{
			Relaunch();
			WinRaceAndShowResults();
			Assert.Equal(session == 5, Shows(raterShown));
		}

		// The back key answers No, for good.
		Player.Key(KeyCode.Escape);
		Game.Wait(0.1f);
		Assert.False(Shows(raterShown));
		Relaunch();
		WinRaceAndShowResults();
		Assert.False(Shows(raterShown));
		Assert.Equal("", Game.Errors());
	}
}
