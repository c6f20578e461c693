/*
 * Coordinates one race scene from setup to the return to the menu. Awake picks the race data,
 * falling back to a debug race, then initializes the track, spawns held cars and starts both
 * cameras switched off. Start points cameras and HUD at the watched car and waits for the loader;
 * then either the tutorial page or a countdown leads to StartRace, which releases the cars. Track
 * and car callbacks record each racer's result in raceData and call FinishRace, which schedules
 * ForceFinishRace, ending in RaceFinished and the Menu scene load. Pause and resume work through
 * Time.timeScale, and the player can switch between the chase and first-person cameras.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour, IEscapeBackable
{
	public static GameController instance;

	public UIControl ui;
	public int debugPlayerCount;

	public Car[] cars;
	public CarDebug carDebug;

	public FollowCamera cam;
    public FirstPersonCamera fppCam;

	public TrackController track;
	RaceData raceData;
	RaceType raceType;

    public bool raceStarted;
    public bool forceDebugRace;
    public bool isPaused;
    private float timescaleBeforePause;
    private bool addedGameCount;

    int trackedVehicleIndex;
    bool fppCamActive = true;

    public GameObject TutorialPage;
    /// <summary>
    /// Set in Awake from the map. While true, LoaderHidden shows the tutorial page instead of
    /// starting, and Resume leaves the timer and cars stopped.
    /// </summary>
    public static bool Tutorial;

	
	public static event EventExtensions.EventDelegate RaceStartedEvent;
	public static event EventExtensions.EventDelegate RacePausedEvent;
	public static event EventExtensions.EventDelegate RaceResumedEvent;
	public static event EventExtensions.EventDelegate RaceFinishedEvent;
	
	/// <summary>
	/// Checked only by Pause.
	/// </summary>
	public static bool canPause = true;

    private void Awake()
    {
        Global.Init();

        instance = this;

		// Set up
        if (RaceData.current == null || forceDebugRace) {
			// forceDebugRace replaces any race data passed in with a debug race built from
			// debugPlayerCount.
			CreateDebugRace();
        }
        else {
            raceData = RaceData.current;
        }

        Tutorial = raceData.map.showTutorial;

		raceType = raceData.raceType;

		Application.targetFrameRate = 60;
		
		EscapeButtonHandler.Register(this);

        // The track is initialized before the cars are created and handed to it.
        track.Init();
        CreateCars();
        track.SetupCars(cars);

        ui.Init();

        // Init sets each camera's instance and internals, which the Toggle calls here and the
        // SetTarget calls in Start rely on.
        cam.Init();
        cam.Toggle(false);

        fppCam.Init();
        fppCam.Toggle(false);
    }

    private void Start()
    {
        Global.LateInit();

        ui.LateInit();

        // Start watching
        Car car = cars[trackedVehicleIndex];
        // Both cameras get the target even though only one is shown, so switching perspective
        // later needs no retarget.
        cam.SetTarget(car);
        fppCam.SetTarget(car);
        ui.gameStatus.SetTarget(car);
        if (carDebug)
        {
            carDebug.Init();
            carDebug.SetFor(trackedVehicleIndex);
        }

        // Read here but applied only when the pre-race camera ends, in PreRaceCinematicFinished.
        fppCamActive = Options.CameraMode == CameraMode.FPP;
        
        HandleLoader();
	}

	void HandleLoader()
	{
		// Without a loader, the HUD is hidden and the race flow starts right away; otherwise it
		// waits for loading and then for the loader to hide.
		if(RaceLoader.instance)
		{
			if(RaceLoader.instance.isLoaded)
				LoaderFinishedLoading();
			else
				RaceLoader.LoadingFinishedEvent += LoaderFinishedLoading;
		}
		else
		{
			ui.ToggleButtonsAndHUD(false);
			LoaderHidden();
		}
	}

    public void StartRaceAfterTutorial()
    {
        Tutorial = false;
        TutorialPage.SetActive(false);
        StartRaceAfterDelay();
        track.startLocations.PlayPreRaceCamera();
    }
	
	void LoaderFinishedLoading()
	{	
		RaceLoader.LoadingFinishedEvent -= LoaderFinishedLoading;
		RaceLoader.HidingFinishedEvent += LoaderHidden;
		RaceLoader.instance.Hide();
		ui.ToggleButtonsAndHUD(false);
	}
	
	void LoaderHidden()
	{
		// Removing a handler that was never added does nothing, so the no-loader path can call
		// this directly.
		RaceLoader.HidingFinishedEvent -= LoaderHidden;

		if(!Tutorial)
		{
			StartRaceAfterDelay();
			track.startLocations.PlayPreRaceCamera();
		}
		else
		{
            TutorialPage.SetActive(true);
		}
	}

    public void PreRaceCinematicFinished()
    {
        SetCamPerspective(fppCamActive);
        ui.ToggleButtonsAndHUD(true);
    }

	void StartRaceAfterDelay()
	{	
		ui.StartCountdown(4);
		// StartRace runs 4.8 seconds after the four-count countdown starts.
		this.Invoke(StartRace, 4.8f);
	}

    void CreateCars()
    {
        // Resize keeps cars already assigned and only spawns the empty slots; a spawned slot 0 is
        // the player.
        Array.Resize(ref cars, raceData.RacerCount);

        for (int i = 0; i < raceData.RacerCount; i++)
        {
            if(cars[i] == null)
                cars[i] = CreateCar(raceData.racers[i], i, i == 0);
        }

        PlayerCarResetWatcher resetWatcher = GetComponentInChildren<PlayerCarResetWatcher>();
        if(resetWatcher)
            resetWatcher.Init(cars[0]);
    }

    Car CreateCar(RacePlayerData racerData, int id, bool isPlayer)
    {
		Car car = CreationHelper.Spawn<Car>(racerData.PrefabName);
		car.Init(id, isPlayer, racerData.name);
		// Cars are spawned held in place until ReleaseTheCars runs at the race start.
		car.ToggleForceStop(true);
        return car;
    }

    void CreateDebugRace()
    {
        RaceData.SetDebugRace(debugPlayerCount);
        raceData = RaceData.current;
    }
	
    public void StartRace()
    {
        Timer.instance.Run();
        ReleaseTheCars();
		EventExtensions.EventExtensions.Fire (RaceStartedEvent);

        raceStarted = true;
    }

    void ReleaseTheCars()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].ToggleForceStop(false);
        }
    }
	
	public void ResetCar(int id = 0)
	{
		Car car = cars[id];
		// When the track allows it, the car goes to the nearest reset point and an AI car
		// refreshes its target point; otherwise it returns to the start locations.
		if(track.CanReset())
		{
			car.Reset(track.GetNearestResetPoint(car.transform.position, 0), true, false);
			if(!car.isPlayer)
			{
				AICar aiCar = car.GetComponent<AICar>();
				if(aiCar)
					aiCar.ForcePointRefresh();
			}
		}
		else
			car.Reset(track.startLocations.transform, false, false);
	}
	
    public void CarCrashed(Car car)
    {
        
    }
	
	public void CarDestroyed(Car car)
	{
		// Only Destruction races react here; other race types ignore this call.
		if(raceType == RaceType.Destruction)
		{
            car.Explode();
            car.ToggleInput(false);
			if(raceType == RaceType.Duel && track.FinishedRacerCount() == 1)
				raceData.SetDestroyed(car.id, track.GetNextFinishPosition(), Timer.time);
			else
				raceData.SetDestroyed(car.id, track.GetLastFinishPosition(), Timer.time);

			track.SetRacerFinished(car.id);
			
			// The player's destruction ends the race. Otherwise, once all but one racer has
			// finished, the player is given the last finish position and wins.
			if(car.id == 0)
			{
				ui.SetRaceFinishedText("Destroyed!"); 
				if(raceType == RaceType.Duel && track.FinishedRacerCount() <= 1)
				{
					raceData.SetResult(1, 0, Timer.time);
					track.SetRacerFinished(1);
					AllRacersFinished();
				}
				else
					FinishRace();
			}
			else if(track.FinishedRacerCount() >= cars.Length-1)
			{
				ui.SetRaceFinishedText("You won!");
				cars[0].TogglePlayerControlled(false);
				raceData.SetResult(0, track.GetLastFinishPosition(), Timer.time);
				track.SetRacerFinished(0);
				AllRacersFinished();
			}
		}
	}
	
	public void RacerFinished(int racerID, float time)
	{
		// Checkpoint, Destruction and Elimination races end through their own methods, so ordinary
		// finishes are ignored for them.
		if(raceType != RaceType.Checkpoints && raceType != RaceType.Destruction && raceType != RaceType.Elimination)
		{
			raceData.SetResult(racerID, track.GetNextFinishPosition(), time);
			track.SetRacerFinished(racerID);
			
			// The player finishing ends the race at once; an AI finishing ends it only when every
			// car has finished.
			if(racerID == 0)
			{
				cars[0].TogglePlayerControlled(false);
				FinishRace();
			}
			else if(track.FinishedRacerCount() >= cars.Length)
				AllRacersFinished();
		}
	}
	
	public void RacerEliminated(int racerID)
	{
		cars[racerID].ToggleInput(false);
		raceData.SetResult(racerID, track.GetNextFinishPosition(), Timer.time);
        track.SetRacerFinished(racerID);
        PlayerHUD.instance.RacerEliminated(racerID);
		
		if(racerID == 0)
		{
			ui.SetRaceFinishedText("Eliminated!");
			FinishRace();
		}
		else if(track.FinishedRacerCount() >= cars.Length-1)
		{
			// All but one racer out means only the player is left, so the player takes the next
			// position and the race ends.
			ui.SetRaceFinishedText("All opponents\nEliminated!");
			cars[0].TogglePlayerControlled(false);
			raceData.SetResult(0, track.GetNextFinishPosition(), Timer.time);
			track.SetRacerFinished(0);
			AllRacersFinished();
		}
	}
	
	public void CheckpointRaceFinished(int successfulCheckpoints)
	{
		if(raceType == RaceType.Checkpoints)
		{
			// For checkpoint races, the third argument carries the checkpoint count rather than a
			// time.
			raceData.SetResult(0, 0, successfulCheckpoints);
			track.SetRacerFinished(0);
			cars[0].TogglePlayerControlled(false);
			FinishRace();
		}
	}
	
	public void AllRacersFinished()
	{
		FinishRace();
	}

    public void FinishRace()
    {
        ui.SetForRaceFinished();
        // ForceFinishRace is scheduled 3 seconds later through Reinvoke, so the finish screen
        // shows first.
        this.Reinvoke(ForceFinishRace, 3);
        MakeRacersInvulnerable();
		EventExtensions.EventExtensions.Fire (RaceFinishedEvent);

        // The finish is framed by the chase camera, so first person is switched off.
        if (fppCamActive)
            SetCamPerspective(false);

        // FinishRace can run more than once per race, so this flag makes the game count and
        // balance change happen once.
        if(!addedGameCount)
        {
            SessionInfo.AddGameCount();

            bool playerWon = false;
            if (raceType == RaceType.Checkpoints)
                playerWon = raceData.racerResults[0].otherGoalCount == track.GetTotalCheckpoints();
            else
                playerWon = raceData.GetPlayerResultIndex() == 0;
            
            if (playerWon)
                SessionInfo.AddGameBalance();
            else
                SessionInfo.RemoveGameBalance();

            addedGameCount = true;
        }
    }
	
	public void MakeRacersInvulnerable()
	{
		for(int i = 0; i < cars.Length; i++)
			cars[i].canReceiveDamage = false;
	}
	
	public void ForceFinishRace()
	{
		track.ForceFinishRace();
		RaceFinished();
	}

    public void RaceFinished()
    {
		// The player car's damage state is stored before the results are marked finished.
		raceData.SetPlayerReceivedDamage(cars[0].hasReceivedAnyDamage);
		raceData.SetFinished();
        GoBackToMenu();
    }

    public void StopGame()
    {
        for(int i = 0; i < cars.Length; i++)
            cars[i].Stop();

        Timer.instance.Stop();
    }

    public void CycleCamPerspective()
    {
        SetCamPerspective(!fppCamActive);
        // Convert.ToInt32 turns the flag into 1 for first person and 0 for chase, which is then
        // cast to CameraMode.
        Options.CameraMode = (CameraMode)Convert.ToInt32(fppCamActive);
    }

    void SetCamPerspective(bool fppActive)
    {
        if (fppActive)
        {
            // The car is prepared first, and Refresh reparents the first-person camera onto this
            // car's anchor.
            cars[trackedVehicleIndex].MakeReadyForFPPMode();
            fppCam.Refresh();
        }

        fppCamActive = fppActive;
        cam.Toggle(!fppCamActive);
        fppCam.Toggle(fppCamActive);

        cars[trackedVehicleIndex].ToggleFPPMode(fppCamActive);
    }

    public void CycleCamTarget()
    {
        // Need to toggle FPP off on the current active target first
        cars[trackedVehicleIndex].ToggleFPPMode(false);

        // Wraps to 0 after the last car.
        trackedVehicleIndex++;
        if (trackedVehicleIndex >= cars.Length)
            trackedVehicleIndex = 0;

        Car nextCar = cars[trackedVehicleIndex];

        if (fppCamActive)
            nextCar.MakeReadyForFPPMode();

        cam.SetTarget(nextCar);
        fppCam.SetTarget(nextCar);

        nextCar.ToggleFPPMode(fppCamActive);
        ui.gameStatus.SetTarget(nextCar);
    }

    public void Pause()
    {
		if(canPause)
		{
			timescaleBeforePause = Time.timeScale;
			Time.timeScale = 0.0f;
			isPaused = true;
			EventExtensions.EventExtensions.Fire (RacePausedEvent);
			Timer.instance.Stop();
			
			for(int i = 0; i < cars.Length; i++)
			   cars[i].Stop(); 			
		}
    }

    public void Resume()
    {
        // A saved scale of 0, as when Pause runs twice in a row, falls back to 1 so the game does
        // not stay frozen.
        if (timescaleBeforePause == 0)
            Time.timeScale = 1.0f;
        else
            Time.timeScale = timescaleBeforePause;

        isPaused = false;
		EventExtensions.EventExtensions.Fire (RaceResumedEvent);
		
		// During the tutorial the race has not started, so the timer and cars stay stopped.
		if(!Tutorial)
		{
			Timer.instance.Run();
			for(int i = 0; i < cars.Length; i++)
			   cars[i].Resume();
		}		
    }
	
	public void RacerUsedSuperBonus(int racerID)
	{
        track.SuperReset(cars[racerID]);
	}

    public void RacerUsedGoldBonus(int racerID, int amount)
    {
        // Only the player's gold and experience are tracked.
        if(racerID == 0)
        {
            RaceData.current.GoldAcquiredByPlayer += amount;
            PlayerHUD.instance.CollectedGold(amount);
        }
    }

    public void RacerUsedExpBonus(int racerID, int amount)
    {
		if(racerID == 0)
		{
			RaceData.current.ExpAcquiredByPlayer += amount;
		}
    }

    public void GoBackToMenu()
    {
        // An unfinished race goes through ForceFinishRace, whose RaceFinished calls SetFinished
        // and comes back here to load the menu.
        if (!raceData.isFinished)
            ForceFinishRace();
        else
        {
            if (isPaused)
                Resume();

            // Leaving before FinishRace counted the game records it as a loss.
            if(!addedGameCount)
            {
                SessionInfo.AddGameCount();
                SessionInfo.RemoveGameBalance();
                addedGameCount = true;
            }

            Application.LoadLevelAsync("Menu");
        }
    }
	
	void OnDestroy()
	{
		EscapeButtonHandler.Deregister(this);
	}
	
	public void EscapeButtonAction()
	{
		ui.EscapeAction();
	}
}
