using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The race jobs (14 to 20 and 24) and the rules they rest on, played through the game's own classes
/// with frames and the host's input: tilt, hold, release and tap.
/// </summary>
public class RaceTests
{
	#region Helpers
	static MapData Map(int mode, int map)
	{
		return DataManager.Instance.chapterDataManager.Default.gameModes[mode].maps[map];
	}

	/// <summary>
	/// A fresh start straight into a race of that map with car 1, set up the way the menu sets it up,
	/// run until the cars are released.
	/// </summary>
	static GameController Race(int mode, int map)
	{
		Player.Restart();
		Player.prefsPath = Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N") + ".prefs");
		HostScenes.Register();
		MapData mapData = Map(mode, map);
		mapData.showTutorial = false;
		RaceData.current = new RaceData(mapData, DataManager.Instance.carDataManager.Find("1"));
		RaceData.current.RandomRacers();
		Player.LoadScene(mapData.sceneName);
		Assert.True(Player.RunUntil(() => GameController.instance.raceStarted, 10), Game.Errors());
		return GameController.instance;
	}

	static Car Player0 { get { return GameController.instance.cars[0]; } }

	static TrackController Track { get { return TrackController.instance; } }

	/// <summary>
	/// Tilts the device toward the path point two ahead of the player's car, frame by frame, until
	/// done or the time is up.
	/// </summary>
	static bool Drive(Func<bool> done, float maxSeconds)
	{
		return Player.RunUntil(() =>
		{
			Transform[] points = Track.points;
			Car car = Player0;
			Vector3 target = car.transform.InverseTransformPoint(points[(Track.GetRacerPointIndex(0) + 2) % points.Length].position);
			Player.Tilt(Mathf.Clamp(target.x / Mathf.Max(target.z, 1f), -0.5f, 0.5f));
			return done();
		}, maxSeconds);
	}

	static void DriveToFinish()
	{
		Assert.True(Drive(() => RaceData.current.isFinished, 120), Game.Errors());
	}

	static bool OnScreen(string line)
	{
		return Player.Screen().Contains(line);
	}
	#endregion

	#region Jobs
	[Fact]
	public void RaceLoading_ShowsTheMapThenLoadsTheTrackWithOpponentsAndTheTutorial()
	{
		Game.ToMenu();
		MapData map = Map(0, 0);
		RaceData.current = new RaceData(map, DataManager.Instance.carDataManager.Find("1"));
		RaceLoader.LoadCurrentRace();
		Game.Wait(0.5f);

		string screen = Game.Screen();
		Assert.Contains("MapName: " + map.displayName, screen);
		Assert.Contains("Laps: " + map.laps, screen);
		Assert.Contains("Mode: " + map.parent.GetDisplayName(), screen);
		Assert.Contains("Instructions: GET TO THE FINISH LINE FIRST", screen);
		Assert.Contains("BonusGold: " + map.GetCollectableGold(), screen);

		Assert.True(Player.RunUntil(() => RaceLoader.instance == null && GameController.instance != null, 10), Game.Errors());
		Assert.Equal(map.sceneName, Application.loadedLevelName);
		Assert.Equal(1 + map.mapAIData.aiCars.Length, GameController.instance.cars.Length);
		Assert.Equal(RaceData.current.racers.Select(r => r.name).Distinct().Count(), RaceData.current.RacerCount);

		// The first map teaches the controls before the countdown.
		Assert.Contains("Tutorial: ", Game.Screen());
		Game.Wait(6);
		Assert.False(GameController.instance.raceStarted);
		Game.Tap("StartRaceAfterTutorial");
		Assert.DoesNotContain("Tutorial: ", Game.Screen());
		Assert.Contains("Countdown: 3", Game.Screen());
		Assert.True(Player.RunUntil(() => GameController.instance.raceStarted, 6));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ClassicRace_CountdownLapsPositionsAndFinishWithResultsAndReward()
	{
		GameController gc = Race(0, 0);
		Assert.Equal(4, gc.cars.Length);
		Game.Wait(3.5f);
		string screen = Game.Screen();
		Assert.Contains("SpeedUnits: KMH", screen);
		Assert.Contains("Lap: LAP 1/2", screen);
		Assert.Matches("Speed: [1-9][0-9]", screen);

		Assert.True(Drive(() => Track.GetRacerDisplayLap(0) == 1, 60));
		Game.Wait(0.1f);
		Assert.Contains("Lap: LAP 2/2", Game.Screen());
		Assert.Contains("BestLap: 0:", Game.Screen());
		Assert.Contains("Position: 1st", Game.Screen());
		Assert.True(Track.GetRacerData(1).totalPointIndex > 20);

		Assert.True(Drive(() => Track.GetRacerData(0).finished, 60), Game.Errors());
		Assert.Contains("RaceFinished: FINISHED!", Game.Screen());
		DriveToFinish();

		RaceData race = RaceData.current;
		Assert.Equal(0, race.GetPlayerResultIndex());
		Assert.Equal(new[] { 0, 1, 2, 3 }, race.racerResults.Select(r => r.racerID).OrderBy(id => id));
		Assert.True(race.racerResults.Skip(1).All(r => r.time > race.racerResults[0].time));
		// All three position steps plus the gold picked up on the way.
		Assert.Equal(300 + race.GoldAcquiredByPlayer, race.GetTotalReward().Gold);
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu", 5));
		Assert.True(RaceData.IsCurrentFinished());
	}

	[Fact]
	public void DuelRace_WonByFinishingFirstAndLostByFinishingSecond()
	{
		Race(0, 1);
		Assert.Equal(2, RaceData.current.RacerCount);
		DriveToFinish();
		Assert.Equal(0, RaceData.current.racerResults[0].racerID);
		Assert.Equal(200 + RaceData.current.GoldAcquiredByPlayer, RaceData.current.GetTotalReward().Gold);

		Race(0, 1);
		Assert.True(Player.Hold("Brake"));
		Assert.True(Player.RunUntil(() => Track.GetRacerData(1).finished, 150), Game.Errors());
		Assert.False(RaceData.current.isFinished);
		Player.Release("Brake");
		DriveToFinish();
		Assert.Equal(1, RaceData.current.racerResults[0].racerID);
		Assert.Equal(1, RaceData.current.GetPlayerResultIndex());
		Assert.Equal(RaceData.current.GoldAcquiredByPlayer, RaceData.current.GetTotalReward().Gold);
	}

	[Fact]
	public void CheckpointRace_AllCheckpointsInTimeEarnGold()
	{
		Race(0, 2);
		Game.Wait(0.1f);
		Assert.Contains("RaceTimer: CHECKPOINT 1/6  0:20", Game.Screen());
		DriveToFinish();
		RaceResult result = RaceData.current.racerResults[0];
		Assert.Equal(6, result.otherGoalCount);
		Assert.Equal(150 + 100 + 50 + RaceData.current.GoldAcquiredByPlayer, RaceData.current.GetTotalReward().Gold);
	}

	[Fact]
	public void DestructionRace_DestroyedCarsDropOutAndTheLastCarStandingWins()
	{
		GameController gc = Race(1, 2);
		Game.Wait(2);
		for (int id = 3; id >= 1; id--)
		{
			Car car = gc.cars[id];
			while (car.hitPoints > 0)
				car.HitReceived(QualityLevel.Med, Car.DamageSource.Car);
			Game.Wait(0.5f);
		}
		Assert.Contains("RaceFinished: You won!", Game.Screen());
		Assert.True(Player.RunUntil(() => RaceData.current.isFinished, 5));

		RaceResult[] results = RaceData.current.racerResults;
		Assert.Equal(new[] { 0, 1, 2, 3 }, results.Select(r => r.racerID));
		Assert.False(results[0].destroyed);
		Assert.True(results.Skip(1).All(r => r.destroyed));
	}

	[Fact]
	public void EliminationRace_TheLastRacerGoesEachTimeTheTimerRunsOut()
	{
		Race(1, 1);
		Game.Wait(0.1f);
		Assert.Contains("RaceTimer: ELIMINATION IN 0:15", Game.Screen());
		int[] order = new int[3];
		for (int i = 0; i < 3; i++)
		{
			Assert.True(Drive(() => Track.FinishedRacerCount() > i, 16));
			order[i] = Enumerable.Range(1, 3).First(id => Track.GetRacerData(id).finished && !order.Contains(id));
			// The last elimination ends the race, which hides the HUD.
			if (i < 2)
				Assert.Contains("Message: " + RaceData.current.racers[order[i]].name + " ELIMINATED", Game.Screen());
		}
		Assert.Contains("RaceFinished: All opponents / Eliminated!", Game.Screen());
		DriveToFinish();
		Assert.Equal(new[] { 0, order[2], order[1], order[0] }, RaceData.current.racerResults.Select(r => r.racerID));
	}

	[Fact]
	public void InRaceControls_PauseResumeCameraResetBonusesAndMenu()
	{
		GameController gc = Race(0, 0);
		Assert.True(Drive(() => Track.GetRacerPointIndex(0) > 5, 20));

		Game.Tap("PauseAction");
		Assert.Contains("Paused: PAUSED", Game.Screen());
		float time = Timer.time;
		Vector3 position = Player0.transform.position;
		Game.Wait(1);
		Assert.Equal(time, Timer.time);
		Assert.Equal(position, Player0.transform.position);

		// The camera switch is kept in the settings.
		CameraMode mode = Options.CameraMode;
		Game.Tap("ChangeCamAction");
		Assert.NotEqual(mode, Options.CameraMode);
		Assert.Equal((int)Options.CameraMode, PlayerPrefs.GetInt("CameraMode"));
		Assert.Equal(Options.CameraMode == CameraMode.FPP, gc.fppCam.gameObject.activeSelf);

		Game.Tap("ResumeAction");
		Assert.DoesNotContain("Paused: PAUSED", Game.Screen());
		Game.Wait(0.5f);
		Assert.True(Timer.time > time);

		// Gold, XP and nitro rows pay once each; nitro refills the tank.
		Assert.True(Drive(() => Track.GetRacerPointIndex(0) > 45, 30));
		MapBonusSet bonuses = RaceData.current.map.bonusSet;
		Assert.Equal(bonuses.goldBonus.amount, RaceData.current.GoldAcquiredByPlayer);
		Assert.Equal(bonuses.expBonus.amount, RaceData.current.ExpAcquiredByPlayer);
		Assert.Contains("Gold: " + bonuses.goldBonus.amount, Game.Screen());

		// Driving the wrong way offers the reset, which puts the car back on the path ahead.
		Player.Tilt(0);
		Player0.transform.Rotate(0, 180, 0);
		Assert.True(Player.RunUntil(() => OnScreen("WrongWay: WRONG WAY"), 10));
		int point = Track.GetNearestPointIndex(Player0.transform.position);
		Game.Tap("ResetAction");
		Assert.Equal((point + 3) % Track.points.Length, Track.GetNearestPointIndex(Player0.transform.position));
		Assert.True(Drive(() => !OnScreen("WrongWay: WRONG WAY"), 3));
		Assert.Null(Player.Find("ResetAction"));

		Game.Tap("PauseAction");
		Game.Tap("MenuAction");
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu", 5));
		Assert.True(RaceData.current.racerResults[3].cancelled);
		Assert.Equal(0, RaceData.current.racerResults[3].racerID);
	}

	[Fact]
	public void DebugRace_TrackStartedWithoutARaceShowsTheCarDebugOverlay()
	{
		Player.Restart();
		Player.prefsPath = Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N") + ".prefs");
		HostScenes.Register();
		Player.LoadScene("Track1");
		Game.Wait(1);

		GameController gc = GameController.instance;
		Assert.Equal(gc.debugPlayerCount, gc.cars.Length);
		Assert.Equal(DataManager.Instance.carDataManager.Find(c => c.IsOwned), gc.cars[0].Data);
		string screen = Game.Screen();
		Assert.Contains("gui: HP: " + gc.cars[0].GetDebugString(), screen);
		Assert.Contains("gui: " + gc.cars[0].name, screen);

		Assert.True(Player.Tap(">"));
		Game.Wait(0.1f);
		Assert.Contains("gui: " + gc.cars[1].name, Game.Screen());
		Assert.Empty(Player.errors);
	}
	#endregion
}
