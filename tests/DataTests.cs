/*
 * Xunit tests of the game's data layer, each driven through the host: Boot starts the game, lets
 * 0.2 s of game time pass and hands back DataManager.Instance, whose managers the tests then query
 * and change. Calling Boot again with keepPrefs restarts on the saved prefs, which is how a test
 * checks that a change was kept. Rules that depend on the clock (upgrade delays, fuel refills, map
 * cooldowns, promo length) are moved on by adding seconds to RealTime.offset instead of waiting.
 * The profile, RealTime.offset and SystemInfo are static, so a test that needs a value put back
 * restores it itself, as the options test does with the accelerometer flag.
 */
using System;
using System.Collections.Generic;
using Data.Utils;
using MIVEFEN.GoogleDriveAccess;
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up, the player profile, and the rules of the data layer: the sheets as the loader reads
/// them, upgrades, spending, levels, fuel, unlocks, cooldowns, goals, sessions and options.
/// </summary>
public class DataTests
{
	/// <summary>
	/// A fresh (or, with keepPrefs, a restarted) game, run until the loader has loaded the data and
	/// the profile.
	/// </summary>
	static DataManager Boot(bool keepPrefs = false)
	{
		Game.Start(keepPrefs);
		// This is a fixed wait, not a condition: every test reads the managers right after it, so
		// loading has to finish within these 0.2 s of game time.
		Game.Wait(0.2f);
		return DataManager.Instance;
	}

	static CarData Car(string id)
	{
		return DataManager.Instance.carDataManager.Find(id);
	}

	static MapData[] Maps(int tier)
	{
		// Tier indexes the default chapter's game modes; tier 0 is the first mode, which holds 4
		// maps.
		return DataManager.Instance.chapterDataManager.Default.gameModes[tier].maps;
	}

	[Fact]
	public void StartUpLoadsEverythingAndOpensTheMenu()
	{
		Game.Start();
		// The LoadingBar is looked up after one frame and then sampled on every poll below.
		Player.Frame();
		LoadingBar bar = UnityEngine.Object.FindObjectOfType<LoadingBar>();
		List<float> progress = new List<float>();
		// The loader waits up to 9 s for an entry ad, which never comes.
		Player.RunUntil(() =>
		{
			progress.Add(bar.tf.localScale.x);
			return Player.Find("PrivacyPolicy") != null;
		}, 15f);
		// The bar's width must have grown between the first and the last sample, so progress was
		// shown while loading.
		Assert.True(progress[progress.Count - 1] > progress[0]);
		Assert.Contains("PRIVACY POLICY", Game.Screen());
		Assert.Equal("Menu", Application.loadedLevelName);

		// Accepting the policy lets the loader finish: a second later it is done and hidden, and
		// the main menu shows.
		Game.Tap("PrivacyPolicy");
		Game.Wait(1f);
		Assert.True(Loader.loaderDone);
		Assert.False(Loader.IsVisible);
		Assert.Contains("MainTitle: MAIN MENU", Game.Screen());
		// The first start counts as session 1.
		Assert.Equal(1, SessionInfo.Session);
		DataManager data = DataManager.Instance;
		Assert.Equal(4, data.carDataManager.Count);
		// Map counts per game mode: 4 + 4 + 3 + 3 = 14 maps in the default chapter.
		Assert.Equal(new[] { 4, 4, 3, 3 }, Array.ConvertAll(data.chapterDataManager.Default.gameModes, m => m.MapCount));
		Assert.Equal(6, data.shopDataManager.shopItems.Length);
		Assert.Equal(1000, PlayerData.Gold);
		Assert.Equal(0.45f, Options.GyroSensitivity);
		// The error log must stay empty for the whole start-up.
		Assert.Equal("", Game.Errors());
	}

	[Fact]
	public void ProfileGainsLevelsAndIsSavedAcrossRestarts()
	{
		Boot();
		// A new profile starts with 1000 gold, 10 VIP, no experience and level 0.
		Assert.Equal(new[] { 1000, 10, 0, 0 }, new[] { PlayerData.Gold, PlayerData.Vip, PlayerData.Xp, PlayerData.Level });
		int changes = 0;
		// Each of the three Add calls below must raise ChangedEvent exactly once.
		PlayerData.ChangedEvent += () => changes++;
		PlayerData.AddGold(250);
		PlayerData.AddVip(5);
		PlayerData.AddExp(260);
		Assert.Equal(3, changes);
		// 260 experience is level 2 and 5% of the way to level 3.
		Assert.Equal(2, PlayerData.Level);
		Assert.Equal(0.05f, PlayerData.LevelProgress, 3);

		Boot(keepPrefs: true);
		// After a restart with the prefs kept, 1000 + 250 gold, 10 + 5 VIP, the 260 experience and
		// level 2 are all still there.
		Assert.Equal(new[] { 1250, 15, 260, 2 }, new[] { PlayerData.Gold, PlayerData.Vip, PlayerData.Xp, PlayerData.Level });
	}

	[Fact]
	public void SheetsAreReadAsTheLoaderDocuments()
	{
		Boot();
		// An unknown name fails with ArgumentException rather than giving a default CarModel.
		Assert.Throws<ArgumentException>(() => "Hovercraft".ToEnum<CarModel>());
		TSVData tier1 = TSVManager.Instance.LoadTSV("tier1");
		// A missing column throws, while tier_unlock_soft in tier 1's first row reads as 0.
		Assert.Throws<KeyNotFoundException>(() => tier1[0]["no_such_column"]);
		Assert.Equal(0, tier1[0].GetInt("tier_unlock_soft"));
		Assert.Equal(1.5f, "1.5".ToFloat());

		// Fuel "inf" on the last level gives infinite energy with a stored tank of 100.
		Assert.True(Car("1").lastUpgradeIsInfiniteEnergy);
		Assert.Equal(new[] { 10, 12, 15, 100 }, Car("1").hitPoints.levelValues);
		Assert.False(Car("2").lastUpgradeIsInfiniteEnergy);
		// The player's current hit points start at the level 0 value, 10.
		Assert.Equal(10, Car("1").currentHitPointsForPlayer);

		// "Checkpoint" in the sheet is the Checkpoints race, its goal the checkpoint counts.
		MapData gates = Maps(0)[2];
		Assert.Equal(RaceType.Checkpoints, gates.raceType);
		Assert.Equal("3Checkpoints", gates.name);
		Assert.Equal(GoalType.Checkpoints, gates.goal.type);
		Assert.Equal(new[] { 6, 4, 2 }, Array.ConvertAll(gates.goal.steps, s => s.value));
		Assert.Equal("Checkpoints1", gates.checkpointsPrefabName);
		// The checkpoint map races no AI cars; the duel map has a single goal step and one AI
		// opponent, car 2.
		Assert.Empty(gates.mapAIData.aiCars);
		MapData duel = Maps(0)[1];
		Assert.Equal(GoalType.DuelWin, duel.goal.type);
		Assert.Single(duel.goal.steps);
		Assert.Equal("2", duel.mapAIData.aiCars[0].carId);
		// A map without checkpoints gives an empty prefab name, not null.
		Assert.Equal("", Maps(0)[0].checkpointsPrefabName);

		// Every race type is played somewhere; the first maps are within car 1's power.
		foreach (RaceType type in Enum.GetValues<RaceType>())
		{
			// Each RaceType value must appear on at least one map of some game mode.
			Assert.Contains(DataManager.Instance.chapterDataManager.Default.gameModes, m => Array.Exists(m.maps, p => p.raceType == type));
		}
		Assert.True(Maps(0)[0].mapAIData.recommendedPower <= Car("1").GetCurrentPower());
		Assert.Equal(new[] { "1", "2", "3", "4" }, Array.ConvertAll(DataManager.Instance.carDataManager.datas, c => c.id));

		ShopDataManager shop = DataManager.Instance.shopDataManager;
		// A player short of gold is offered gold_small, one short of VIP vip_small.
		Assert.Equal("gold_small", shop.GetBestDataWhenInsufficientResources(CurrencyType.SoftCurrency).id);
		Assert.Equal("vip_small", shop.GetBestDataWhenInsufficientResources(CurrencyType.HardCurrency).id);
		IAPDefinition tier2 = Array.Find(shop.GetCurrentPlatformIAPs(), i => i.id == "unlock_tier2");
		// The tier 2 unlock is bought once, as a non-consumable, at a 1.98 reference price.
		Assert.Equal(IAPDefinition.IAPType.NonConsumable, tier2.type);
		Assert.Equal(1.98f, tier2.referencePrice);
	}

	[Fact]
	public void UpgradesTakeTheirTimeRaisePowerAndAreSaved()
	{
		Boot();
		CarData car = Car("1");
		DataProperty speed = car.GetStatData(CarStatType.MaxSpeed);
		// Hp and HitPoints are two names for the same hitPoints property object.
		Assert.Same(car.hitPoints, car.GetStatData(CarStatType.Hp));
		Assert.Same(car.hitPoints, car.GetStatData(CarStatType.HitPoints));
		// Max speed at level 0: value 30, next 32, next price 150 gold and 0 VIP, a 30 s delay,
		// and 1 VIP to skip it.
		Assert.Equal(new float[] { 30, 32, 150, 0, 30, 1 }, new float[] { speed.CurrentValue, speed.NextValue, speed.NextPrice.Gold, speed.NextPrice.Vip, speed.NextDelay, speed.NextSkipPrice.Vip });
		// Car 1 has power 100 now and 260 when fully upgraded.
		Assert.Equal(100, car.GetCurrentPower());
		Assert.Equal(260, car.GetMaxPower());

		speed.StartUpgrade();
		// The car is saved and the game restarted to check that an upgrade still running survives
		// it.
		car.Save(true);
		Boot(keepPrefs: true);
		car = Car("1");
		speed = car.dtData.maxSpeed;
		Assert.True(speed.IsUpgrading());
		Assert.False(speed.IsUpgradeFinishPending());
		// A range, not exactly 30, allows for time passed since the upgrade began.
		Assert.InRange(speed.UpgradeSecondsLeft, 29, 30);
		Assert.True(car.HasUpgradeDelay());
		// Moving the clock 30 s on ends the delay, but only Refresh applies the new level; until
		// then the upgrade is pending.
		RealTime.offset += 30;
		Assert.True(speed.IsUpgradeFinishPending());
		car.Refresh(true);
		Assert.False(speed.IsUpgrading());
		Assert.Equal(32, speed.CurrentValue);
		// Level 1 raises speed to 32 and power by 10, to 110.
		Assert.Equal(110, car.GetCurrentPower());
		speed.StartUpgrade();
		// The next level takes 300 s; FinishUpgrade completes it at once, giving 34.
		Assert.InRange(speed.UpgradeSecondsLeft, 299, 300);
		speed.FinishUpgrade();
		Assert.Equal(34, speed.CurrentValue);
		// FullUpgrade jumps to the last level, after which there is nothing left to pay for.
		speed.FullUpgrade();
		Assert.False(speed.HasNextLevel);
		Assert.True(speed.NextPrice.HasNoPrices());

		// A property built by hand with one level of value 5 and power 3 is applied by
		// StartUpgrade straight away, with no Refresh or FinishUpgrade.
		FloatDataProperty instant = new FloatDataProperty();
		instant.SetupLevel(1, new Price(10, 0), 5f, 0, new Price(), 3);
		instant.StartUpgrade();
		Assert.Equal(new float[] { 1, 5, 3 }, new float[] { instant.level, instant.CurrentValue, instant.CurrentPower });
	}

	[Fact]
	public void SpendingTakesBothCurrenciesOrNothing()
	{
		Boot();
		// Spending exactly the whole balance of both currencies is allowed; one gold more is not.
		Assert.True(PlayerData.CanSpendResources(new Price(1000, 10)));
		Assert.False(PlayerData.CanSpendResources(new Price(1001, 0)));
		// 10 gold is affordable but 11 VIP is not, so nothing at all is taken.
		Assert.False(PlayerData.TrySpendingResources(new Price(10, 11)));
		Assert.Equal(new[] { 1000, 10 }, new[] { PlayerData.Gold, PlayerData.Vip });
		Assert.True(PlayerData.TrySpendingResources(new Price(400, 4)));
		// 1000 - 400 gold and 10 - 4 VIP.
		Assert.Equal(new[] { 600, 6 }, new[] { PlayerData.Gold, PlayerData.Vip });
		// A Reward holds gold, VIP and experience: 600 + 50 gold, 6 + 2 VIP and 99 experience,
		// still level 0 at 99% progress.
		PlayerData.AddReward(new Reward(50, 2, 99));
		Assert.Equal(new[] { 650, 8, 99, 0 }, new[] { PlayerData.Gold, PlayerData.Vip, PlayerData.Xp, PlayerData.Level });
		Assert.Equal(0.99f, PlayerData.LevelProgress, 3);
		// The 100th point of experience reaches level 1, with its progress back at 0.
		PlayerData.AddExp(1);
		Assert.Equal(1, PlayerData.Level);
		Assert.Equal(0f, PlayerData.LevelProgress);
		// A large gain is expected to stop at level 10 with the progress full.
		PlayerData.AddExp(10000);
		Assert.Equal(10, PlayerData.Level);
		Assert.Equal(1f, PlayerData.LevelProgress);
		Assert.True(new Price(0, 0).HasNoPrices());
		Assert.True(new Price(1, 2).HasBothPrices());
		Assert.True(new Reward(0, 0, 0).IsEmpty());
	}

	[Fact]
	public void FuelRefillsOverTimeOrForAPrice()
	{
		Boot();
		CarData car = Car("1");
		// Car 1's 10 hit points drop by 3, and the restart checks that the loss was saved.
		car.UseEnergy(3);
		Boot(keepPrefs: true);
		car = Car("1");
		Assert.Equal(7, car.RemainingPlayerHitpoints);
		Assert.True(car.CanRepair());
		// One point refills per 60 s; repairing the 3 missing points now costs 2 VIP.
		Assert.InRange(car.energyTimer.NextRefillSeconds, 59, 60);
		Assert.Equal(2, car.GetRepairPrice().Vip);
		RealTime.offset += 60;
		car.Refresh(true);
		// 60 s give back one point, 7 to 8; 125 more make 185 s in all, past the 180 s that three
		// points need, so the tank is full and the timer reads 0.
		Assert.Equal(8, car.RemainingPlayerHitpoints);
		RealTime.offset += 125;
		car.Refresh(true);
		Assert.True(car.HasFullHitpoints());
		Assert.Equal(0, car.energyTimer.NextRefillSeconds);

		car.UseEnergy(10);
		// Emptying the whole tank starts a repair delay of about 60 s; skipping it and repairing
		// now each cost 5 VIP.
		Assert.True(car.HasRepairDelay());
		Assert.InRange(car.RepairDelay, 59, 60);
		Assert.Equal(5, car.GetRepairSkipPrice().Vip);
		Assert.Equal(5, car.GetRepairPrice().Vip);
		// FinishRepair refills at once, leaving nothing to repair.
		car.FinishRepair();
		Assert.False(car.HasAnythingToRepair());

		// The last hit points level is the infinite one, so afterwards using energy leaves the
		// tank full.
		car.hitPoints.FullUpgrade();
		Assert.True(car.HasInfiniteEnergy);
		car.UseEnergy(5);
		Assert.True(car.HasFullHitpoints());
		Assert.False(Car("2").HasInfiniteEnergy);
	}

	[Fact]
	public void CarsUnlockByLevelOrPriceAndKeepTheirPaint()
	{
		Boot();
		CarData rookie = Car("1"), bulldog = Car("2"), arrow = Car("4");
		Assert.True(rookie.IsOwned);
		Assert.False(bulldog.IsUnlocked);
		// Car 2 unlocks on its own from player level 1; car 4 does not even at level 10 and costs
		// 60 VIP to unlock.
		Assert.False(bulldog.CanAutoUnlock(0));
		Assert.True(bulldog.CanAutoUnlock(1));
		Assert.False(arrow.CanAutoUnlock(10));
		Assert.Equal(60, arrow.unlockCost.Vip);
		Assert.Equal(800, bulldog.buyCost.Gold);
		// Unlocking and then buying for 800 gold makes the car owned and marks it new until
		// SetNotNew.
		bulldog.Unlock();
		bulldog.Buy();
		Assert.True(bulldog.isNew);
		bulldog.SetNotNew();

		Color first = rookie.CurrentPlayerMenuColor;
		// Four steps forward come back to the first body color.
		for (int i = 0; i < 4; i++)
		{
			rookie.CycleColorForward();
		}
		Assert.Equal(first, rookie.CurrentPlayerMenuColor);
		// One more step each of color, decal and decal color, so the restart below can check that
		// all three were saved.
		rookie.CycleColorForward();
		rookie.CycleDecalsForward();
		rookie.CycleDecalsColorForward();
		Color second = rookie.CurrentPlayerMenuColor;
		Assert.NotEqual(first, second);

		Boot(keepPrefs: true);
		Assert.True(Car("2").IsOwned);
		Assert.False(Car("2").isNew);
		Assert.Equal(second, Car("1").CurrentPlayerMenuColor);
		Assert.Equal("Flames", Car("1").CurrentPlayerDecal.name);
		// The decal after one step is Flames, in the color 0x21 on each channel.
		Assert.Equal(new Color(0x21 / 255f, 0x21 / 255f, 0x21 / 255f), Car("1").CurrentPlayerDecalColor);
	}

	[Fact]
	public void MapsAndModesUnlockByTrophiesLevelOrPrice()
	{
		DataManager data = Boot();
		ChapterData chapter = data.chapterDataManager.Default;
		MapData[] rookie = Maps(0);
		// The game modes' unlock states are read after Refresh.
		chapter.Refresh();
		Assert.True(chapter.gameModes[0].isUnlocked);
		Assert.False(chapter.gameModes[1].isUnlocked);
		Assert.True(rookie[0].isUnlocked);
		Assert.False(rookie[1].isUnlocked);
		Assert.Equal(200, rookie[1].costToUnlock.Gold);

		// Silver on map 0, once saved, unlocks map 1 but not map 2.
		rookie[0].goal.MarkCollected(GoalTrophy.Silver);
		rookie[0].Save();
		Assert.True(rookie[1].isUnlocked);
		Assert.False(rookie[2].isUnlocked);

		// 250 experience alone does not open mode 1; gold on map 1 is needed too, and it opens map
		// 2 as well.
		PlayerData.AddExp(250);
		chapter.Refresh();
		Assert.False(chapter.gameModes[1].isUnlocked);
		rookie[1].goal.MarkCollected(GoalTrophy.Gold);
		rookie[1].Save();
		chapter.Refresh();
		Assert.True(rookie[2].isUnlocked);
		Assert.True(chapter.gameModes[1].isUnlocked);
		Assert.False(chapter.gameModes[2].isUnlocked);
		// Game mode 2 and map 3 are bought open instead, and both are expected to stay open after
		// the restart.
		chapter.gameModes[2].Unlock();
		rookie[3].Unlock();

		// A cooldown of 120 s that 1 VIP skips: still on at 119 s, over at 120 s.
		rookie[1].StartCooldown();
		Assert.True(rookie[1].HasCooldown);
		Assert.Equal(1, rookie[1].costToSkipDelay.Vip);
		rookie[1].Save();
		RealTime.offset += 119;
		Assert.True(rookie[1].HasCooldown);
		RealTime.offset += 1;
		Assert.False(rookie[1].HasCooldown);
		// Map 0 gets no cooldown from StartCooldown.
		rookie[0].StartCooldown();
		Assert.False(rookie[0].HasCooldown);

		// The clock goes back to when the cooldown began, so the cooldown saved for map 1 is
		// running again after the restart.
		RealTime.offset = 0;
		Boot(keepPrefs: true);
		chapter = DataManager.Instance.chapterDataManager.Default;
		chapter.Refresh();
		rookie = Maps(0);
		Assert.Equal(GoalTrophy.Silver, rookie[0].goal.GetTrophy());
		Assert.True(rookie[1].HasCooldown);
		rookie[1].ClearCooldown();
		Assert.False(rookie[1].HasCooldown);
		Assert.True(rookie[3].isUnlocked);
		// Modes 0 to 2 are open, by trophies and by purchase; mode 3 is still shut.
		Assert.Equal(new[] { true, true, true, false }, Array.ConvertAll(chapter.gameModes, m => m.isUnlocked));
	}

	[Fact]
	public void GoalsCollectTheStepsReachedAndEveryLesserOne()
	{
		Boot();
		Goal goal = Maps(0)[0].goal;
		Assert.Equal(GoalTrophy.None, goal.GetTrophy());
		// All rewards still to earn on map 0's goal: 300 gold, 1 VIP and 120 experience.
		Reward all = goal.GetTotalNotEarnedReward();
		Assert.Equal(new[] { 300, 1, 120 }, new[] { all.Gold, all.Vip, all.Exp });
		// Marking None changes nothing; Bronze then collects the bronze step, worth 50 gold and 20
		// experience by the difference below.
		goal.MarkCollected(GoalTrophy.None);
		goal.MarkCollected(GoalTrophy.Bronze);
		Assert.Equal(GoalTrophy.Bronze, goal.GetTrophy());
		Reward left = goal.GetTotalNotEarnedReward();
		Assert.Equal(new[] { 250, 1, 100 }, new[] { left.Gold, left.Vip, left.Exp });
		// Gold also collects the silver step it passes over, leaving nothing to earn.
		goal.MarkCollected(GoalTrophy.Gold);
		Assert.Equal(GoalTrophy.Gold, goal.GetTrophy());
		Assert.True(goal.GetTotalNotEarnedReward().IsEmpty());
	}

	[Fact]
	public void AchievementsCompleteFromTrophiesAndCleanRacesAndPayOnce()
	{
		DataManager data = Boot();
		AchievementManager manager = data.achievementManager;
		List<AchievementID> completed = new List<AchievementID>();
		AchievementManager.AchievementCompleted += completed.Add;
		Maps(0)[0].goal.MarkCollected(GoalTrophy.Silver);
		// Silver alone completes nothing; gold on the same map completes FirstGold.
		manager.CheckForTrophies();
		Assert.Empty(completed);
		Maps(0)[0].goal.MarkCollected(GoalTrophy.Gold);
		manager.CheckForTrophies();
		Assert.Equal(new[] { AchievementID.FirstGold }, completed);
		// Five clean races complete NoDamage1 on the first and NoDamage5 on the fifth, listed in
		// that order after FirstGold.
		for (int i = 0; i < 5; i++)
		{
			manager.IncrementNoDamageRaces();
		}
		Assert.Equal(new[] { AchievementID.FirstGold, AchievementID.NoDamage1, AchievementID.NoDamage5 }, completed);
		Assert.True(manager.HasAnyUnclaimed());

		Achievement first = Array.Find(manager.achievements, a => a.id == AchievementID.FirstGold);
		Assert.Equal("FIRST GOLD", first.title);
		// The second Claim pays nothing: 1000 + 200 gold and 0 + 50 experience show a single
		// payment.
		first.Claim();
		first.Claim();
		Assert.Equal(new[] { 1200, 10, 50 }, new[] { PlayerData.Gold, PlayerData.Vip, PlayerData.Xp });
		Boot(keepPrefs: true);
		first = Array.Find(DataManager.Instance.achievementManager.achievements, a => a.id == AchievementID.FirstGold);
		// The claim and the count of 5 clean races are both kept across a restart.
		Assert.True(first.rewardClaimed);
		Assert.Equal(5, DataManager.Instance.achievementManager.noDamageRaces);
	}

	[Fact]
	public void PromoPacksFollowSessionsAndLastTheirDuration()
	{
		PromoPackManager promo = Boot().promoPackManager;
		// No promo runs in the first session; the restart begins session 2, in which the starter
		// pack is on.
		Assert.False(promo.IsPromoOngoing);
		promo = Boot(keepPrefs: true).promoPackManager;
		Assert.Equal("starter", promo.CurrentPack.id);
		// 48 hours later it has ended; the pack that is not the starter sells as car_pack.
		RealTime.offset += 48 * 3600;
		Assert.False(promo.IsPromoOngoing);
		Assert.Equal("car_pack", promo.FindPack(p => !p.isStarter).iapId);
	}

	[Fact]
	public void SessionsAndOptionsAreSaved()
	{
		Boot();
		Assert.Equal(1, SessionInfo.AddSession());
		// RemoveGameBalance on a zero balance returns 0 and leaves it at 0, as the balance of 1
		// after two wins and a loss shows.
		Assert.Equal(1, SessionInfo.RemoveGameBalance() + 1);
		SessionInfo.AddGameBalance();
		SessionInfo.AddGameBalance();
		// Two wins in a row; the loss that follows resets the streak to 0.
		Assert.Equal(2, SessionInfo.WonInARow);
		SessionInfo.RemoveGameBalance();
		Assert.Equal(new[] { 0, 1 }, new[] { SessionInfo.WonInARow, SessionInfo.GameBalance });
		Options.SpeedUnits = SpeedDisplayUnits.MPH;
		Options.CameraMode = CameraMode.Normal;
		Options.SteeringMethod = SteeringMethod.Tilt;

		Boot(keepPrefs: true);
		// The restart counts a new session, 2, while the game balance comes back as 0.
		Assert.Equal(2, SessionInfo.Session);
		Assert.Equal(0, SessionInfo.GameBalance);
		Assert.Equal(SpeedDisplayUnits.MPH, Options.SpeedUnits);
		Assert.Equal(CameraMode.Normal, Options.CameraMode);
		// Without an accelerometer, loading options turns the saved Tilt steering into Buttons;
		// the flag is static, so it is put back even if the assert fails.
		SystemInfo.supportsAccelerometer = false;
		try
		{
			Options.Load();
			Assert.Equal(SteeringMethod.Buttons, Options.SteeringMethod);
		}
		finally
		{
			SystemInfo.supportsAccelerometer = true;
		}
	}
}
