/*
 * Tests the menu scene from a real start: each test calls Game.ToMenu, which gives it a new prefs
 * file, then drives the menu with named taps, the Escape key and waits, and checks both the screen
 * lines and the player data held by the static managers. Go and Back wait 0.6 s after each input,
 * so the next input comes after the pane transition has ended. FinishRace builds a finished
 * RaceData and reloads the Menu scene, which opens on the results the way it does after a race.
 * Tests that call ToMenu(keepPrefs: true) restart on the same prefs file to check what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu jobs, played from the main pane with taps as the host gives them.
/// </summary>
public class MenuTests
{
	#region Helpers

	/// <summary>
	/// A tap that changes pane waits for the 0.5 s transition, after which input is taken again.
	/// </summary>
	static void Go(string name)
	{
		// Game.Tap fails the test when nothing by that name can be tapped, then runs 0.1 s; with
		// the wait below, each Go lasts 0.7 s.
		Game.Tap(name);
		Game.Wait(0.6f);
	}

	static void Back()
	{
		// Escape is the host's back key; it waits the same 0.6 s as Go.
		Player.Key(KeyCode.Escape);
		Game.Wait(0.6f);
	}

	static bool Shows(string line)
	{
		// Player.Screen() is the sequence of screen lines that Game.Screen joins with "\n", so
		// this matches one whole line exactly. Tests use Assert.Contains on Game.Screen() where
		// only the start of a line is known, as with a countdown.
		return Player.Screen().Contains(line);
	}

	static CarData Car(string id)
	{
		return DataManager.Instance.carDataManager.Find(id);
	}

	static MapData Map(int mode, int map)
	{
		// Both indices are zero-based, while tap names count from 1: Map(0, 0) is the map reached
		// by "Mode1" then "Map1".
		return DataManager.Instance.chapterDataManager.Default.gameModes[mode].maps[map];
	}

	static void ToMap(int map)
	{
		// Takes the main pane to the car view of map number map in the first mode. It takes three
		// transitions, so it must start on the main pane.
		Go("ShowSingleAction");
		Go("Mode1");
		Go("Map" + map);
	}

	/// <summary>
	/// A race on the map with car 1 that ended with the player in the given place, then the menu
	/// opening on its results, as after a race.
	/// </summary>
	static RaceData FinishRace(MapData map, int place)
	{
		RaceData race = new RaceData(map, Car("1"));
		race.RandomRacers();
		// Racer 0 is the player. The player goes in at index place - 1 and AI racers 1, 2 and so
		// on fill the other indices in order, with times of 60 + index seconds. For place 2 with
		// four racers: racer 1 at 60 s, the player at 61 s, racer 2 at 62 s, racer 3 at 63 s.
		for (int position = 0, ai = 1; position < race.RacerCount; position++)
		{
			race.SetResult(position == place - 1 ? 0 : ai++, position, 60 + position);
		}
		race.SetFinished();
		// The race must be finished and set as current before the scene loads, because the menu
		// reads it on load.
		RaceData.current = race;
		Player.LoadScene("Menu");
		Game.Wait(0.6f);
		return race;
	}

	#endregion

	#region Jobs

	[Fact]
	public void StartShowsMainPaneWithProfileAndVideoButton()
	{
		Game.ToMenu();
		string screen = Game.Screen();
		Assert.Contains("MainTitle: MAIN MENU", screen);
		// The thousands separator of the n0 format is replaced by a space, so under a culture that
		// uses commas, 1000 shows as "1 000".
		Assert.Contains("Gold: " + PlayerData.Gold.ToString("n0").Replace(",", " "), screen);
		Assert.Contains("Level: 1", screen);
		Assert.Contains("WatchVideoAction: FREE VIDEO", screen);
		Go("WatchVideoAction");
		Assert.Contains("PopupText: NO VIDEO IS READY / AT THE MOMENT", Game.Screen());
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void MainPaneButtonsOpenPanesAndBackReturnsThenExits()
	{
		Game.ToMenu();
		// Each row pairs a main-pane button with the title line its pane shows.
		string[,] panes = { { "ShowGarageAction", "GarageTitle: GARAGE" }, { "ShowShopAction", "ShopTitle: SHOP" }, { "ShowAchievsAction", "AchievementsTitle: ACHIEVEMENTS" }, { "SettingsAction", "OptionsTitle: SETTINGS" }, { "ShowSingleAction", "GameModeTitle: Tap to Choose Your Mode" } };
		for (int i = 0; i < panes.GetLength(0); i++)
		{
			Go(panes[i, 0]);
			Assert.True(Shows(panes[i, 1]), panes[i, 1]);
			Assert.False(Shows("MainTitle: MAIN MENU"));
			// Even rows go back with the Escape key and odd rows with the on-screen Back button,
			// so both ways back are checked.
			if (i % 2 == 0)
			{
				Back();
			}
			else
			{
				Go("Back");
			}
			Assert.True(Shows("MainTitle: MAIN MENU"));
		}

		Go("ExitAction");
		Assert.True(Shows("PopupText: DO YOU WANT TO / LEAVE THE GAME?"));
		Go("ConfirmAction");
		// The host records the request to quit instead of ending the process.
		Assert.True(Player.quitRequested);
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart()
	{
		// With an accelerometer reported, the settings open on Tilt steering.
		SystemInfo.supportsAccelerometer = true;
		Game.ToMenu();
		Go("SettingsAction");
		Assert.True(Shows("Camera: Immersive") && Shows("Steering: Tilt") && Shows("Units: KMH"));
		Game.Tap("ChangeCameraAction");
		Game.Tap("ChangeSteeringAction");
		Game.Tap("ChangeUnitAction");
		Assert.True(Shows("Camera: Normal") && Shows("Steering: Buttons") && Shows("Units: MPH"));

		// Restarts on the same prefs file, so the three changed settings must come back from
		// storage.
		Game.ToMenu(keepPrefs: true);
		Go("SettingsAction");
		Assert.True(Shows("Camera: Normal") && Shows("Steering: Buttons") && Shows("Units: MPH"));

		// Without a tilt sensor, steering stays on buttons.
		SystemInfo.supportsAccelerometer = false;
		// Steering is Buttons here, so with no sensor the tap leaves it on Buttons; once the
		// sensor is back, the same tap moves it to Tilt.
		Game.Tap("ChangeSteeringAction");
		Assert.True(Shows("Steering: Buttons"));
		SystemInfo.supportsAccelerometer = true;
		Game.Tap("ChangeSteeringAction");
		Assert.True(Shows("Steering: Tilt"));
	}

	[Fact]
	public void GarageListsTheCarsAndDetailsBrowseThem()
	{
		Game.ToMenu();
		Go("ShowGarageAction");
		string screen = Game.Screen();
		// A car's name, state and power are three consecutive lines on the garage list.
		Assert.Contains("Car1: Rookie\nCarState: OWNED\nCarPower: POWER 100", screen);
		Assert.Contains("Car4: Arrow\nCarState: LOCKED / UNLOCK FOR 60 VIP", screen);

		Go("Car1");
		screen = Game.Screen();
		Assert.Contains("CarName: Rookie", screen);
		Assert.Contains("AccelerationBar: ACCELERATION 5 (LEVEL 1/4)", screen);
		Assert.Contains("Power: POWER 100   (MAX: 260)", screen);
		// A car opened from the garage has no race button; PlayAction appears only after a map has
		// been chosen (see ToMap).
		Assert.DoesNotContain("PlayAction", screen);

		Game.Tap("CycleCarNextAction");
		Assert.True(Shows("CarName: Bulldog"));
		// From Bulldog, the first Prev returns to Rookie and the second goes back past it to
		// Arrow, car 4.
		Game.Tap("CycleCarPrevAction");
		Game.Tap("CycleCarPrevAction");
		Assert.True(Shows("CarName: Arrow"));
		Assert.True(Shows("UnlockAction: UNLOCK"));
		Back();
		Assert.True(Shows("GarageTitle: GARAGE"));
	}

	[Fact]
	public void BuyingACarAfterConfirmTakesItsPriceAndOwnsIt()
	{
		Game.ToMenu();
		PlayerData.AddExp(100);
		Go("ShowGarageAction");
		Go("Car2");
		Assert.True(Shows("BuyPriceLabel: BUY FOR") && Shows("BuyPrice: 800"));
		Go("BuyAction");
		Assert.True(Shows("PopupText: DO YOU WANT TO BUY / Bulldog?"));
		Go("ConfirmAction");
		Assert.True(Car("2").IsOwned);
		// The player starts with 1000 gold, and 1000 - 800 = 200.
		Assert.Equal(200, PlayerData.Gold);
		Assert.True(Shows("UpgradesAction: UPGRADES"));
		Assert.False(Shows("BuyAction: BUY"));

		// Car 4 needs 60 VIP: the player's 10 are not enough.
		Game.Tap("CycleCarNextAction");
		Game.Tap("CycleCarNextAction");
		// Two Next taps from Bulldog (car 2) reach Arrow (car 4).
		Go("UnlockAction");
		Assert.True(Shows("NeedVip: GET MORE VIP IN THE SHOP"));
		Assert.False(Car("4").IsOwned);
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void TimedUpgradeCountsDownAndIsSkippedForItsPrice()
	{
		Game.ToMenu();
		ToMap(1);
		Go("UpgradesAction");
		Assert.True(Shows("Acceleration: ACCELERATION 5 (LEVEL 1/4)") && Shows("AccelerationNext: NEXT 4.6"));
		Assert.True(Shows("AccelerationPrice: 150") && Shows("AccelerationTime: 0:30") && Shows("UpgradeAcceleration: UPGRADE"));
		Go("UpgradeAcceleration");
		Go("ConfirmAction");
		// The upgrade's gold price is paid on confirm: 1000 - 150 = 850.
		Assert.Equal(850, PlayerData.Gold);
		Game.Wait(2);
		// Once an upgrade is running, its button becomes SKIP and the price line shows the skip
		// price in VIP.
		Assert.True(Shows("UpgradeAcceleration: SKIP") && Shows("AccelerationPrice: 1"));
		// After 2 s of the 0:30 timer the line reads about 0:28, so only its start is matched.
		Assert.Contains("AccelerationTime: 0:2", Game.Screen());

		Go("UpgradeAcceleration");
		Go("ConfirmAction");
		// The skip costs 1 of the starting 10 VIP.
		Assert.Equal(9, PlayerData.Vip);
		// The stored level counts from 0: level 1 is shown as LEVEL 2/4.
		Assert.Equal(1, Car("1").dtData.accelTime.level);
		Assert.True(Shows("Acceleration: ACCELERATION 4.6 (LEVEL 2/4)") && Shows("UpgradeAcceleration: UPGRADE"));
		Back();
		// One acceleration level raises the car's power from 100 to 110.
		Assert.True(Shows("Power: POWER 110   (MAX: 260)"));

		Game.ToMenu(keepPrefs: true);
		Assert.Equal(1, Car("1").dtData.accelTime.level);
	}

	[Fact]
	public void RaceTakesFuelAndRefuelFillsTheTank()
	{
		Game.ToMenu();
		// Leaves 1 of the 10 fuel units, less than the 2 this map costs.
		Car("1").UseEnergy(9);
		ToMap(1);
		Assert.True(Shows("FuelBar: FUEL 1/10 (LEVEL 1/4)"));
		Go("PlayAction");
		Assert.True(Shows("FuelWindowText: NOT ENOUGH FUEL FOR THIS RACE"));
		Go("RepairAction");
		Assert.True(Shows("Cost1: 5"));
		Go("ConfirmAction");
		// The refuel costs 5 of the starting 10 VIP.
		Assert.Equal(5, PlayerData.Vip);
		Assert.True(Shows("FuelBar: FUEL 10/10 (LEVEL 1/4)"));
		Assert.False(Shows("FuelWindowText: NOT ENOUGH FUEL FOR THIS RACE"));

		// An empty tank refills one unit a minute, or at once for the skip price.
		Car("1").UseEnergy(10);
		// Data changed directly shows only after the car view is drawn again, which Next then Prev
		// does.
		Game.Tap("CycleCarNextAction");
		Game.Tap("CycleCarPrevAction");
		Assert.True(Shows("FuelBar: FUEL 0/10 (LEVEL 1/4)") && Shows("SkipAction: SKIP REFUEL") && !Shows("PlayAction: RACE FOR 2"));
		Game.Wait(60);
		// A minute later one unit has come back, and the race button is shown again.
		Assert.True(Shows("FuelBar: FUEL 1/10 (LEVEL 1/4)") && Shows("PlayAction: RACE FOR 2"));
		Car("1").UseEnergy(1);
		Game.Tap("CycleCarNextAction");
		Game.Tap("CycleCarPrevAction");
		Go("SkipAction");
		Go("ConfirmAction");
		// The skip price takes the remaining 5 VIP, leaving 0.
		Assert.Equal(0, PlayerData.Vip);
		Assert.True(Shows("FuelBar: FUEL 10/10 (LEVEL 1/4)"));

		// The last tank upgrade makes the fuel infinite.
		Car("1").hitPoints.FullUpgrade();
		Game.Tap("CycleCarNextAction");
		Game.Tap("CycleCarPrevAction");
		Assert.True(Shows("FuelBar: FUEL INFINITE"));
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void ResprayCyclesPaintDecalColourAndDecalAndKeepsThem()
	{
		Game.ToMenu();
		Go("ShowGarageAction");
		Go("Car1");
		Assert.True(Shows("Paint: PAINT #C62828") && Shows("Decal: DECAL STRIPES #FFFFFF"));
		Game.Tap("ResprayAction");
		Game.Tap("ResprayDecal");
		Game.Tap("ChangeDecal");
		Assert.True(Shows("Paint: PAINT #1565C0") && Shows("Decal: DECAL FLAMES #212121"));

		Game.ToMenu(keepPrefs: true);
		// The player's menu colour is the colour the race gives racer 0.
		Assert.Equal(Car("1").CurrentPlayerMenuColor, new RaceData(Map(0, 0), Car("1")).GetParamsForRacer(0).color);
		Go("ShowGarageAction");
		Go("Car1");
		Assert.True(Shows("Paint: PAINT #1565C0") && Shows("Decal: DECAL FLAMES #212121"));
	}

	[Fact]
	public void ModeAndMapLeadToTheCarWithItsRaceCostAndRewardsAreListed()
	{
		Game.ToMenu();
		Go("ShowSingleAction");
		Assert.True(Shows("Mode1: ROOKIE") && Shows("ModeProgress: 0/4 TROPHIES"));
		Assert.True(Shows("ModeLock: LOCKED: LEVEL 3 AND 50% OF THE MODE BEFORE / OR UNLOCK FOR 30 VIP"));
		Go("Mode1");
		Assert.True(Shows("Map1: HARBOUR SPRINT") && Shows("MapType: CLASSIC, 2 LAPS, 2 FUEL"));
		// This lock line belongs to a map further down the list; Map1 itself opens the car view at
		// the end of the test.
		Assert.True(Shows("MapLock: LOCKED: 1 TROPHY IN THIS MODE / UNLOCK FOR 200 GOLD"));

		Go("RewardsAction");
		Assert.True(Shows("Rewards1: HARBOUR SPRINT"));
		Assert.True(Shows("Step1: GOLD, FINISH 1ST: 150 GOLD, 1 VIP, 60 XP"));
		Go("Back");
		Go("Map1");
		Assert.True(Shows("CarName: Rookie") && Shows("PlayAction: RACE FOR 2"));
	}

	[Fact]
	public void ShopItemsGoToTheStoreUnpaidAndPayOnlyWhenPaid()
	{
		Game.ToMenu();
		Go("ShowShopAction");
		Assert.True(Shows("ShopItem1: Pile of Gold") && Shows("ShopReward: 1000 GOLD") && Shows("ShopPrice: $0.99"));
		Go("ShopItem1");
		// With no payment, the purchase is counted as a failure for its product id and the gold
		// stays at 1000.
		Assert.Equal(1, SessionInfo.GetIAPFailedTimes("gold_small"));
		Assert.Equal(1000, PlayerData.Gold);

		// From here on, store purchases are paid.
		Unibiller.SetPaidForTests(true);
		Go("ShopItem1");
		Go("ShopItem5");
		// Pile of Gold adds 1000 again. ShopItem5 adds no gold, but takes VIP from 10 to 20 and
		// makes the player premium.
		Assert.Equal(2000, PlayerData.Gold);
		Assert.Equal(20, PlayerData.Vip);
		Assert.True(PlayerData.IsPremium());

		Go("ShopItem6");
		Assert.True(Shows("PopupText: UNFORTUNATELY, WE DON'T HAVE / AN AD FOR YOU AT THE MOMENT"));
		Go("CloseAction");
		Back();
		Go("Restore");
		// The store stays locked while a restore runs; once the restore is done it is open again.
		Assert.False(StoreManager.IsLocked);
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void CompletedAchievementIsClaimedOnce()
	{
		Game.ToMenu();
		Go("ShowAchievsAction");
		Assert.True(Shows("Achievement7: CLEAN RACE") && Shows("AchievementText: Finish a race without damage"));
		Assert.True(Shows("Claim7: NOT COMPLETED"));

		// The counter is raised directly, so the pane is closed and opened again to show the
		// change.
		DataManager.Instance.achievementManager.IncrementNoDamageRaces();
		Back();
		Go("ShowAchievsAction");
		Assert.True(Shows("Claim7: CLAIM"));
		Game.Tap("Claim7");
		Assert.True(Shows("Claim7: CLAIMED"));
		// The second tap on a claimed achievement pays nothing: the gold is 1000 + 100 and the XP
		// 30, as after one claim.
		Game.Tap("Claim7");
		Assert.Equal(1100, PlayerData.Gold);
		Assert.Equal(30, PlayerData.Xp);
	}

	[Fact]
	public void PromoPackShowsWithItsCarAndIsBoughtInTheStore()
	{
		Game.ToMenu();
		// The offer is missing on the first start and appears on the second. The time left may
		// already have fallen by a second.
		Assert.DoesNotContain("SpecialPackAction", Game.Screen());
		Game.ToMenu(keepPrefs: true);
		Assert.Matches("SpecialPackAction: SPECIAL OFFER: Bulldog \\+ 2000 GOLD \\+ 20 VIP / ENDS IN (48:00:00|47:59:\\d\\d)", Game.Screen());
		// Moves the real-time clock on by an hour; the wait lets frames run so the label shows the
		// new time.
		RealTime.offset += 3600;
		Game.Wait(1.1f);
		Assert.Matches("ENDS IN (47:00:00|46:59:\\d\\d)", Game.Screen());
		Go("SpecialPackAction");
		Assert.True(Shows("CarName: Bulldog") && Shows("OfferGold:  + 2000") && Shows("BuyPromoAction: BUY OFFER"));
		Assert.False(Shows("CycleCarNextAction: NEXT CAR"));

		Unibiller.SetPaidForTests(true);
		Go("BuyPromoAction");
		Assert.True(Car("2").IsOwned);
		// The offer adds its 2000 gold to the 1000, and owning Bulldog comes with it.
		Assert.Equal(3000, PlayerData.Gold);
		Game.Wait(0.1f);
		Assert.False(Shows("BuyPromoAction: BUY OFFER"));
	}

	[Fact]
	public void PlayLoadsTheRaceOfTheChosenMapAndCar()
	{
		Game.ToMenu();
		ToMap(1);
		Go("PlayAction");
		Assert.Equal(Map(0, 0), RaceData.current.map);
		// Starting the race takes the map's 2 fuel from the 10.
		Assert.Equal(8, Car("1").RemainingPlayerHitpoints);
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Track1", 10));
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void ResultsShowTheOrderAndContinuePaysAndReturnsToTheMaps()
	{
		Game.ToMenu();
		RaceData race = FinishRace(Map(0, 0), 1);
		string screen = Game.Screen();
		// With place 1, FinishRace gives the player 60 s, shown as 1:00.00.
		Assert.Contains("Place1: 1ST\nRacer1: YOU\nTime1: 1:00.00\nRacerCar1: Rookie", screen);
		// 300 gold is all three position steps: 150 + 100 + 50.
		Assert.Contains("RewardGold: 300 GOLD", screen);
		Assert.Contains("Congrats: CONGRATULATIONS, YOU WON!", screen);

		Go("ContinueAction");
		Assert.Equal(1300, PlayerData.Gold);
		Assert.Equal(GoalTrophy.Gold, Map(0, 0).goal.GetTrophy());
		Assert.True(Shows("MapTitle: Tap to Choose Your Map") && Shows("MapTrophy: TROPHY: GOLD"));
		// Map2 needed one trophy in this mode; the gold trophy unlocks it.
		Assert.True(Shows("Map2: HARBOUR DUEL") && Map(0, 1).isUnlocked);
		Go("Back");
		Assert.True(Shows("GameModeTitle: Tap to Choose Your Mode"));
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void RatingPromptAfterResultsIsAnsweredAndRemembered()
	{
		Game.ToMenu();
		// A second start on the same prefs file is the second session, and the prompt waits for
		// one.
		Game.ToMenu(keepPrefs: true);
		SessionInfo.AddGameCount();
		SessionInfo.AddGameBalance();
		FinishRace(Map(0, 0), 1);
		Assert.True(Shows("PopupText: HOW WOULD YOU RATE THE GAME?"));
		Game.Tap("HighAction");
		Assert.False(Shows("PopupText: HOW WOULD YOU RATE THE GAME?"));
		// The High answer closes the prompt, and the prompt cannot be shown again.
		Assert.False(StandardRater.Instance.CanShow("show_apprater_1"));
	}

	#endregion

	#region Rules

	[Fact]
	public void BackKeyClosesPopupThenWindowThenPaneAndIgnoresInputInTransition()
	{
		Game.ToMenu();
		ToMap(1);
		Go("UpgradesAction");
		Go("UpgradeAcceleration");
		Assert.True(Shows("PopupTitle: UPGRADE"));
		// Escape closes the upgrade popup first, then the upgrades window, then the car view.
		Back();
		Assert.False(Shows("PopupTitle: UPGRADE"));
		Assert.True(Shows("UpgradeAcceleration: UPGRADE"));
		Back();
		Assert.False(Shows("UpgradeAcceleration: UPGRADE"));
		Assert.True(Shows("CarName: Rookie"));
		Back();
		Assert.True(Shows("MapTitle: Tap to Choose Your Map"));

		// A tap during a pane transition is ignored.
		Game.Tap("Back");
		// Map1 is tapped 0.1 s after Back, while the transition is still running, so the tap is
		// lost and the mode pane is reached.
		Game.Tap("Map1");
		Game.Wait(0.6f);
		Assert.True(Shows("GameModeTitle: Tap to Choose Your Mode"));
		Back();
		Assert.True(Shows("MainTitle: MAIN MENU"));
		// Nothing was bought, so the gold is still 1000.
		Assert.Equal(1000, PlayerData.Gold);
	}

	[Fact]
	public void CarPickedAsksForPowerThenFuelBeforeRacing()
	{
		Game.ToMenu();
		// This map is unlocked directly; it asks for 120 power, and car 1 has 100.
		Map(0, 3).Unlock();
		ToMap(4);
		Go("PlayAction");
		Assert.True(Shows("RequiredPower: 120") && Shows("CurrentPower: 100"));
		Go("CloseInsufficientPowerWindow");
		// Closing the power window does not start a race.
		Assert.Null(RaceData.current);

		// Leaves 2 fuel, less than this map's cost, so racing anyway stops at the fuel window.
		Car("1").UseEnergy(8);
		Go("PlayAction");
		Go("InsufficientPowerPlayAnywayAction");
		Assert.True(Shows("FuelWindowText: NOT ENOUGH FUEL FOR THIS RACE"));
		Assert.Null(RaceData.current);

		Car("1").RefillEnergy();
		Go("PlayAction");
		Go("InsufficientPowerPlayAnywayAction");
		Assert.NotNull(RaceData.current);
		// With a full tank the race starts and takes this map's 3 fuel: 10 leaves 7.
		Assert.Equal(7, Car("1").RemainingPlayerHitpoints);
	}

	[Fact]
	public void LockedMapUnlocksForItsPriceAndCooldownIsSkippedForItsPrice()
	{
		Game.ToMenu();
		Go("ShowSingleAction");
		Go("Mode1");
		Go("Map2");
		// Tapping the locked map asks to unlock it; the 200 gold comes out of the 1000.
		Go("ConfirmAction");
		Assert.True(Map(0, 1).isUnlocked);
		Assert.Equal(800, PlayerData.Gold);

		Map(0, 1).StartCooldown();
		// The cooldown was started directly, so the map list is opened again to show it.
		Go("Back");
		Go("Mode1");
		// The cooldown runs on real time, which the test moves on by a minute.
		Assert.Matches("MapLock: READY IN (2:00|1:5\\d) / SKIP FOR 1 VIP", Game.Screen());
		RealTime.offset += 60;
		Game.Wait(1.1f);
		Assert.Matches("MapLock: READY IN (1:00|0:5\\d) / SKIP FOR 1 VIP", Game.Screen());
		Go("Map2");
		Assert.True(Shows("PopupTitle: SKIP"));
		Go("ConfirmAction");
		Assert.False(Map(0, 1).HasCooldown);
		// The skip costs 1 of the starting 10 VIP.
		Assert.Equal(9, PlayerData.Vip);
		Assert.True(Shows("Map2: HARBOUR DUEL") && Shows("MapLock: READY"));
		Go("Map2");
		Assert.True(Shows("PlayAction: RACE FOR 2"));
	}

	[Fact]
	public void LockedModeIsBoughtInTheStoreOrWithVip()
	{
		Game.ToMenu();
		Go("ShowSingleAction");
		Go("Mode2");
		Assert.True(Shows("ConfirmAction1: BUY IN STORE") && Shows("ConfirmAction2: PAY WITH VIP"));
		Go("ConfirmAction1");
		// With no payment, the store purchase is counted as a failure and the mode stays locked.
		Assert.Equal(1, SessionInfo.GetIAPFailedTimes("unlock_tier2"));
		Go("Mode2");
		Go("ConfirmAction2");
		// The starting 10 VIP are short of the 30 asked.
		Assert.True(Shows("NeedVip: GET MORE VIP IN THE SHOP"));
		Go("CloseAction");

		PlayerData.AddVip(20);
		Go("Mode2");
		Go("ConfirmAction2");
		Go("ConfirmAction");
		// 10 + 20 = 30 VIP, all paid for the mode.
		Assert.Equal(0, PlayerData.Vip);
		Assert.True(Shows("Mode2: AMATEUR") && !Shows("ModeLock: LOCKED: LEVEL 3 AND 50% OF THE MODE BEFORE / OR UNLOCK FOR 30 VIP"));
		Go("Mode2");
		Assert.True(Shows("Map1: CANYON RUN"));

		Unibiller.SetPaidForTests(true);
		Go("Back");
		Go("Mode3");
		// Once purchases are paid, the store unlocks the third mode and makes the player premium.
		Go("ConfirmAction1");
		Assert.True(DataManager.Instance.chapterDataManager.Default.gameModes[2].isUnlocked);
		Assert.True(PlayerData.IsPremium());
	}

	[Fact]
	public void ResultsRewardIsCollectedOnceAndATrialPaysWithoutCollecting()
	{
		Game.ToMenu();
		MenuControl.isTrial = true;
		// In a trial, second place pays its steps (100 + 50), but gives no trophy and leaves no
		// cooldown.
		FinishRace(Map(0, 0), 2);
		Assert.True(Shows("RewardGold: 150 GOLD") && !Shows("Congrats: CONGRATULATIONS, YOU WON!"));
		Go("ContinueAction");
		Assert.Equal(1150, PlayerData.Gold);
		Assert.Equal(GoalTrophy.None, Map(0, 0).goal.GetTrophy());
		Assert.False(Map(0, 0).HasCooldown);

		MenuControl.isTrial = false;
		FinishRace(Map(0, 0), 2);
		Go("ContinueAction");
		// Counted second place pays the same 150 again and gives a silver trophy; the race is also
		// counted as one without damage.
		Assert.Equal(1300, PlayerData.Gold);
		Assert.Equal(GoalTrophy.Silver, Map(0, 0).goal.GetTrophy());
		Assert.True(DataManager.Instance.achievementManager.achievements.First(a => a.id.ToString() == "NoDamage1").completed);

		// The same place again pays only what the trophy had not paid yet: nothing.
		Map(0, 0).ClearCooldown();
		// A counted race can leave the map on cooldown, which is cleared so the map can be raced
		// again here.
		FinishRace(Map(0, 0), 2);
		Assert.True(Shows("RewardGold: 0 GOLD"));
		Go("ContinueAction");
		Assert.Equal(1300, PlayerData.Gold);
	}

	[Fact]
	public void ResultsRowsShowEliminatedRacersAndCheckpointCountsWithTiers()
	{
		Game.ToMenu();
		// On this elimination map, rows after the winner show Eliminated instead of a time, and
		// three rows are shown.
		FinishRace(DataManager.Instance.chapterDataManager.Default.gameModes[1].maps[1], 1);
		Assert.True(Shows("Time1: 1:00.00") && Shows("Time2: Eliminated") && !Shows("Result4"));
		Go("ContinueAction");

		// A checkpoint race is the player alone; the time column holds the checkpoints passed.
		FinishRace(Map(0, 2), 1);
		string screen = Game.Screen();
		Assert.Contains("ColumnLabel: Checkpoints", screen);
		Assert.Contains("Place1: 1ST\nRacer1: YOU\nTime1: 60", screen);
		Assert.Contains("GoalGold: GOLD 6\nGoalSilver: SILVER 4\nGoalBronze: BRONZE 2", screen);
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void InsufficientFundsOffersTheBestItemOfTheMissingCurrency()
	{
		Game.ToMenu();
		Car("1").UseEnergy(10);
		// Spends the starting 10 VIP, so the refuel skip lacks VIP but not gold.
		PlayerData.TrySpendingResources(new Price(0, 10));
		ToMap(1);
		Go("SkipAction");
		Assert.True(Shows("NeedVip: GET MORE VIP IN THE SHOP") && !Shows("NeedGold: GET MORE GOLD IN THE SHOP"));
		Go("ConfirmAction");
		// Confirming goes to the store for the VIP item; unpaid, it is counted as a failure.
		Assert.Equal(1, SessionInfo.GetIAPFailedTimes("vip_small"));

		PlayerData.TrySpendingResources(new Price(1000, 0));
		Unibiller.SetPaidForTests(true);
		Go("UpgradesAction");
		Go("UpgradeMaxSpeed");
		Assert.True(Shows("NeedGold: GET MORE GOLD IN THE SHOP") && !Shows("NeedVip: GET MORE VIP IN THE SHOP"));
		Go("ConfirmAction");
		// All 1000 gold was spent first, so the paid store item that was offered brings the gold
		// from 0 to 1000.
		Assert.Equal(1000, PlayerData.Gold);
	}

	#endregion
}
