using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The race jobs and the rules they rest on, played through the game's own classes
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
	static GameController Race(int mode, int map, Action setup = null)
	{
		Player.Restart();
		UnityEngine.Random.seed = 1;
		Player.prefsPath = Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N") + ".prefs");
		HostScenes.Register();
		if (setup != null)
			setup();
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
		// The HUD shows the place the track ranks the player in, whoever leads after the first lap.
		Assert.Contains("Position: " + new[] { "1st", "2nd", "3rd", "4th" }[Track.GetRacerPosition(0)], Game.Screen());
		Assert.True(Track.GetRacerData(1).totalPointIndex > 20);

		Assert.True(Drive(() => Track.GetRacerData(0).finished, 60), Game.Errors());
		Assert.Contains("RaceFinished: FINISHED!", Game.Screen());
		DriveToFinish();

		RaceData race = RaceData.current;
		// Each bonus row pays a racer once, however many laps.
		Assert.Equal(race.map.bonusSet.goldBonus.amount, race.GoldAcquiredByPlayer);
		Assert.Equal(0, race.GetPlayerResultIndex());
		Assert.Equal(new[] { 0, 1, 2, 3 }, race.racerResults.Select(r => r.racerID).OrderBy(id => id));
		Assert.True(race.racerResults.Skip(1).All(r => r.time > race.racerResults[0].time));
		// All three position steps plus the gold picked up on the way.
		Assert.Equal(300 + race.GoldAcquiredByPlayer, race.GetTotalReward().Gold);
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Menu", 5));
		Assert.True(RaceData.IsCurrentFinished());
		Assert.True(Player.errors.Count == 0, Game.Errors());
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
		// With two racers the player's car, driven by the AI, takes lane 0.
		Assert.Equal(0, AIManager.instance.OccupyRandomLane(null, 0).index);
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
		// Nitro keeps the player out of last place, whoever the opponents are.
		Assert.True(Player.Hold("Nitro"));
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
		Assert.True(Player.errors.Count == 0, Game.Errors());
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

	#region Rules
	[Fact]
	public void Rewards_FollowTheGoalStepsReachedAndArePaidOnce()
	{
		Player.Restart();
		Player.prefsPath = Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N") + ".prefs");
		CarData car = DataManager.Instance.carDataManager.Find("1");

		// Second place reaches silver and bronze; once collected only picked-up gold is left.
		RaceData classic = new RaceData(Map(0, 0), car);
		classic.RandomRacers();
		Assert.True(classic.ArePositionsCountedUpwards());
		classic.SetResult(2, 0, 50);
		classic.SetResult(0, 1, 55);
		classic.GoldAcquiredByPlayer = 20;
		Assert.Equal(1, classic.GetPlayerResultIndex());
		Assert.Equal(100 + 50 + 20, classic.GetTotalReward().Gold);
		classic.MarkRewardAsCollected();
		Assert.Equal(20, classic.GetTotalReward().Gold);
		classic.racerResults = new RaceResult[classic.RacerCount];
		classic.SetResult(0, 0, 50);
		Assert.Equal(150 + 20, classic.GetTotalReward().Gold);

		// A player who left the race earns nothing from the goal.
		RaceData cancelled = new RaceData(Map(0, 3), car);
		cancelled.SetCancelled(0, 0);
		Assert.True(cancelled.GetTotalReward().IsEmpty());

		// Checkpoints passed count against the step values 6, 4 and 2.
		RaceData checkpoints = new RaceData(Map(0, 2), car);
		checkpoints.SetResult(0, 0, 4);
		Assert.Equal(4, checkpoints.racerResults[0].otherGoalCount);
		Assert.Equal(100 + 50, checkpoints.GetTotalReward().Gold);

		// A lost duel pays nothing; elimination and destruction fill places from the last one up.
		RaceData duel = new RaceData(Map(0, 1), car);
		duel.RandomRacers();
		duel.SetResult(1, 0, 60);
		duel.SetResult(0, 1, 70);
		Assert.True(duel.GetTotalReward().IsEmpty());
		Assert.False(new RaceData(Map(1, 1), car).ArePositionsCountedUpwards());
		Assert.False(new RaceData(Map(1, 2), car).ArePositionsCountedUpwards());
	}

	[Fact]
	public void Timer_FormatsRaceTimes()
	{
		Assert.Equal("1:15", Timer.FormatSeconds(75));
		Assert.Equal("0:05", Timer.FormatSeconds(5));
		Assert.Equal("1:15.50", Timer.FormatTime(75.5f));
		Assert.Equal("1:00.00", Timer.FormatTime(59.999f));
		Assert.Equal("-:--.--", Timer.FormatTime(-1));
	}

	[Fact]
	public void ControlButtons_UnitsBrakeNitroSteeringButtonsAndTheStuckCarReset()
	{
		Race(0, 0, () =>
		{
			Options.SteeringMethod = SteeringMethod.Buttons;
			Options.SpeedUnits = SpeedDisplayUnits.MPH;
		});
		Nitro nitro = Player0.GetComponent<Nitro>();
		Drivetrain dt = Player0.GetComponent<Drivetrain>();
		Game.Wait(2);
		Assert.Contains("SpeedUnits: MPH", Game.Screen());
		Assert.Contains("Speed: " + (int)(dt.GetDisplaySpeed() / 1.609f), Game.Screen());

		// Tilt does nothing while steering with buttons; left turns the car left.
		Player.Tilt(0.5f);
		Assert.Equal(0, GyroControl.Instance.currentInput);
		Assert.True(Player.Hold("SteerLeft"));
		Assert.Equal(-1, GyroControl.Instance.currentInput);
		Game.Wait(0.6f);
		Player.Release("SteerLeft");
		Assert.True(Player0.transform.forward.x < -0.2f);
		Player0.Reset(Track.points[2], true, false);

		Assert.True(Player.Hold("Nitro"));
		Game.Wait(1);
		Assert.True(nitro.on);
		Assert.True(nitro.TimeLeft < nitro.MaxTime - 0.9f);
		Player.Release("Nitro");
		Game.Wait(0.1f);
		Assert.False(nitro.on);

		// Held brake stops the car; stuck for a while, it is offered the reset onto the path ahead.
		Assert.True(Player.Hold("Brake"));
		Game.Wait(1.5f);
		Assert.True(dt.velo < 2);
		Assert.Null(Player.Find("ResetAction"));
		Game.Wait(1.5f);
		int point = Track.GetNearestPointIndex(Player0.transform.position);
		Game.Tap("ResetAction");
		Assert.Equal(point + 3, Track.GetNearestPointIndex(Player0.transform.position));
		Assert.Null(Player.Find("ResetAction"));
	}

	[Fact]
	public void CarFeedback_CameraShakesBrakeLightsKeepTheirTintNitroSoundFadesAndTheCarRecoversFromAWall()
	{
		Race(0, 0);
		Drivetrain dt = Player0.GetComponent<Drivetrain>();
		Game.Wait(1);
		float startSpeed = dt.velo;
		FollowCamera.instance.Shake();
		Game.Wait(0.1f);
		Assert.NotEqual(FollowCamera.instance.basePosition, FollowCamera.instance.camTransform.localPosition);

		Assert.True(Player.Hold("Brake"));
		Game.Wait(0.2f);
		CarMaterials materials = Player0.GetComponent<CarMaterials>();
		Assert.Equal(new Color(1, 1, 1, materials.brakeLightsAlpha), materials.lightsRenderer.material.GetColor("_TintColor"));
		Player.Release("Brake");

		// The nitro start sound fades in, then out, with no jump in loudness.
		CarSoundSource start = Player0.GetComponentInChildren<CarNitroSoundSource>().start;
		Assert.True(Player.Hold("Nitro"));
		Game.Wait(0.1f);
		float volume = start.source.volume, maxDrop = 0;
		Player.RunUntil(() =>
		{
			maxDrop = Mathf.Max(maxDrop, volume - start.source.volume);
			volume = start.source.volume;
			return false;
		}, 2);
		Player.Release("Nitro");
		Assert.True(maxDrop < 0.1f, "volume dropped by " + maxDrop);

		// Off the wall, the car accelerates at its full rate again.
		Player.Tilt(1);
		Assert.True(Player.RunUntil(() => Track.points[Track.GetNearestPointIndex(Player0.transform.position)].InverseTransformPoint(Player0.transform.position).x > 6.5f, 10));
		Game.Wait(0.5f);
		Player.Tilt(0);
		Player0.Reset(Track.points[Track.GetRacerPointIndex(0) + 3], false);
		Game.Wait(1);
		Assert.True(dt.velo > startSpeed / 2, "speed " + dt.velo);
		Assert.True(Player.errors.Count == 0, Game.Errors());
	}

	[Fact]
	public void TrackAndHudRules_PathPartsJoinSpeedFactorsInterpolateAndThePositionPopsFromItsOwnScale()
	{
		Player.Restart();
		Player.prefsPath = Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N") + ".prefs");

		// Each part's last point faces the next part's first point.
		TrackPaths paths = new GameObject("Paths").AddComponent<TrackPaths>();
		paths.paths = new TrackPath[2];
		for (int p = 0; p < 2; p++)
		{
			paths.paths[p] = new GameObject("Path" + p).AddComponent<TrackPath>();
			paths.paths[p].points = Enumerable.Range(0, 3).Select(i => new GameObject("P").transform).ToArray();
			for (int i = 0; i < 3; i++)
				paths.paths[p].points[i].position = new Vector3(0, 0, 10 * (3 * p + i));
		}
		TrackPaths.TrackPathVariant variant = new TrackPaths.TrackPathVariant { collidersIndices = new int[0], reverseArrowIndices = new int[0] };
		variant.pathParts = new[] { new TrackPaths.TrackPathVariantPart { index = 1 }, new TrackPaths.TrackPathVariantPart { index = 2 } };
		paths.pathVariants = new[] { variant };
		paths.Setup(0);
		Assert.Equal(6, paths.GetPoints().Length);
		Assert.True(paths.GetPoints()[2].forward.z > 0.99f);
		Assert.True(paths.GetPoints()[5].forward.z < -0.99f);

		// Between the last two keys the factor is interpolated.
		Assert.Equal(1.4348f, SpeedCalcHelper.GetSpeedLimitFactor(125), 3);
		Assert.Equal(1.532258f, SpeedCalcHelper.GetSpeedLimitFactor(140), 5);

		// The pop starts at half as big again as the resting scale and settles back on it.
		PositionDisplay position = new GameObject("Position").AddComponent<PositionDisplay>();
		position.display = position.gameObject.AddComponent<TextMesh>();
		position.transform.localScale = Vector3.one * 2;
		position.Init(4);
		position.Set(1);
		Game.Wait(0.05f);
		Assert.InRange(position.transform.localScale.x, 2.9f, 3f);
		Game.Wait(1);
		Assert.Equal(Vector3.one * 2, position.transform.localScale);
	}

	[Fact]
	public void FinishingRules_ThePlayerOutOfTheRaceEndsItInLastPlace()
	{
		// Destruction: the player's car destroyed.
		GameController gc = Race(1, 2);
		while (gc.cars[0].hitPoints > 0)
			gc.cars[0].HitReceived(QualityLevel.Med, Car.DamageSource.Track);
		Game.Wait(0.1f);
		Assert.Contains("RaceFinished: Destroyed!", Game.Screen());
		Assert.True(Player.RunUntil(() => RaceData.current.isFinished, 5));
		Assert.Equal(3, RaceData.current.GetPlayerResultIndex());
		Assert.True(RaceData.current.racerResults[3].destroyed);

		// Elimination: the player left standing at the start is last when the timer runs out.
		Race(1, 1);
		Assert.True(Player.Hold("Brake"));
		Assert.True(Player.RunUntil(() => OnScreen("RaceFinished: Eliminated!"), 16));
		Assert.True(Player.RunUntil(() => RaceData.current.isFinished, 5));
		Assert.Equal(3, RaceData.current.GetPlayerResultIndex());

		// Checkpoints: time runs out before the first checkpoint.
		Race(0, 2);
		Assert.True(Player.Hold("Brake"));
		Assert.True(Player.RunUntil(() => RaceData.current.isFinished, 25));
		Assert.Equal(0, RaceData.current.racerResults[0].otherGoalCount);
		Assert.True(RaceData.current.GetTotalReward().IsEmpty());
	}
	#endregion
}
