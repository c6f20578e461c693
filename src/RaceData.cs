using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race being played: the map, the racers with their cars, and the results and rewards once it
/// is over. The menu sets current before loading the race.
/// </summary>
public class RaceData
{
    public static RaceData current;

    private const string playerName = "YOU";
    private static readonly string[] aiNames = { "MAX", "LEO", "NINA", "VIKTOR", "SARA", "MARCO", "IVY", "OTTO" };
    private const float nitroTimePerTank = 5f;

    public MapData map;
    public RaceType raceType;
    public RacePlayerData[] racers;
    // In finishing order: index 0 is the winner.
    public RaceResult[] racerResults;
    public bool isFinished;
    public bool playerReceivedAnyDamage;
    public int GoldAcquiredByPlayer;
    public int ExpAcquiredByPlayer;

    public int RacerCount { get { return racers.Length; } }

    public RaceData(MapData map, CarData playerCar)
    {
        this.map = map;
        raceType = map.raceType;
        racers = new RacePlayerData[] { new RacePlayerData(playerName, CreateParams(playerCar, null)) };
        racerResults = new RaceResult[1];
    }

    public static bool IsCurrentFinished()
    {
        return current != null && current.isFinished;
    }

    /// <summary>
    /// A race on the debug map with the first owned car and racerCount - 1 random stock opponents.
    /// </summary>
    public static void SetDebugRace(int racerCount)
    {
        CarDataManager cars = DataManager.Instance.carDataManager;
        DebugMapData map = DebugMapData.Instance;

        MapAICarData[] aiCars = new MapAICarData[racerCount - 1];
        for (int i = 0; i < aiCars.Length; i++)
        {
            aiCars[i] = new MapAICarData();
            aiCars[i].carId = cars[Random.Range(0, cars.Count)].id;
            aiCars[i].upgradeLevels = new CarUpgradeLevels();
        }
        map.mapAIData.aiCars = aiCars;

        current = new RaceData(map, cars.Find(car => car.IsOwned));
        current.RandomRacers();
    }

    /// <summary>
    /// Adds the map's AI cars at their upgrade levels after the player, each with a different random
    /// name.
    /// </summary>
    public void RandomRacers()
    {
        List<string> names = new List<string>(aiNames);
        List<RacePlayerData> racerList = new List<RacePlayerData> { racers[0] };

        foreach (MapAICarData aiCar in map.mapAIData.aiCars)
        {
            CarData car = DataManager.Instance.carDataManager.Find(aiCar.carId);
            int nameIndex = Random.Range(0, names.Count);
            racerList.Add(new RacePlayerData(names[nameIndex], CreateParams(car, aiCar.upgradeLevels)));
            names.RemoveAt(nameIndex);
        }

        racers = racerList.ToArray();
        racerResults = new RaceResult[racers.Length];
    }

    /// <summary>
    /// The player's car (no levels given) is taken at its current upgrades and paint; an AI car at
    /// the given levels, unpainted.
    /// </summary>
    CarParams CreateParams(CarData car, CarUpgradeLevels levels)
    {
        bool isPlayer = levels == null;
        DrivetrainData dtData = car.dtData;

        DrivetrainParams dtParams = new DrivetrainParams();
        dtParams.maxSpeed = Value(dtData.maxSpeed, isPlayer ? dtData.maxSpeed.level : levels.speed);
        dtParams.accelTime = Value(dtData.accelTime, isPlayer ? dtData.accelTime.level : levels.accel);
        dtParams.revPower = dtData.revPower.CurrentValue;
        dtParams.brakePower = dtData.brakePower.CurrentValue;
        dtParams.steeringAngle = dtData.steeringAngle.CurrentValue;
        dtParams.driftThreshold = dtParams.driftThesholdAI = dtData.driftThreshold;
        dtParams.driftMaxSteerFactor = dtParams.driftMaxSteerFactorAI = dtData.driftMaxSteerFactor;
        dtParams.driftSpeedReductionFactor = dtParams.driftSpeedReductionFactorAI = dtData.driftSpeedReductionFactor;

        NitroParams nitroParams = new NitroParams();
        nitroParams.maxSpeed = Value(car.nitroData.maxSpeed, isPlayer ? car.nitroData.maxSpeed.level : levels.nitroPower);
        nitroParams.tanks = (int)Value(car.nitroData.tanks, isPlayer ? car.nitroData.tanks.level : levels.nitroTanks);
        nitroParams.timePerTank = nitroTimePerTank;

        CarParams carParams = new CarParams();
        carParams.data = car;
        carParams.displayName = car.displayName;
        carParams.dataSpeedFactor = map.parent.dataSpeedFactor;
        carParams.dtParams = dtParams;
        carParams.nitroParams = nitroParams;
        carParams.hitPoints = (int)Value(car.hitPoints, isPlayer ? car.hitPoints.level : levels.hp);
        carParams.currentHitPoints = carParams.hitPoints;

        if (isPlayer)
        {
            carParams.upgradeCount = car.hitPoints.level + dtData.maxSpeed.level + dtData.accelTime.level + car.nitroData.maxSpeed.level + car.nitroData.tanks.level;
            carParams.color = car.CurrentPlayerMenuColor;
            carParams.decalColor = car.CurrentPlayerDecalColor;
            carParams.decal = car.CurrentPlayerDecal;
        }
        else
        {
            carParams.upgradeCount = levels.hp + levels.speed + levels.accel + levels.nitroPower + levels.nitroTanks;
            carParams.color = Color.white;
            carParams.decalColor = Color.white;
        }
        return carParams;
    }

    static float Value(FloatDataProperty property, int level)
    {
        return property.levelValues[Mathf.Clamp(level, 0, property.LevelCount - 1)];
    }

    static float Value(IntDataProperty property, int level)
    {
        return property.levelValues[Mathf.Clamp(level, 0, property.LevelCount - 1)];
    }

    public string GetTrackSceneName()
    {
        return map.sceneName;
    }

    public CarParams GetParamsForRacer(int racerId)
    {
        return racers[racerId].carParams;
    }

    /// <summary>
    /// Destruction and elimination fill the results from the last place up, as racers drop out.
    /// </summary>
    public bool ArePositionsCountedUpwards()
    {
        return raceType != RaceType.Destruction && raceType != RaceType.Elimination;
    }

    /// <summary>
    /// In checkpoint races the time argument carries the number of checkpoints passed.
    /// </summary>
    public void SetResult(int racerId, int position, float time)
    {
        RaceResult result = new RaceResult();
        result.racerID = racerId;
        result.time = time;
        if (raceType == RaceType.Checkpoints)
            result.otherGoalCount = (int)time;
        racerResults[position] = result;
    }

    public void SetDestroyed(int racerId, int position, float time)
    {
        SetResult(racerId, position, time);
        racerResults[position].destroyed = true;
    }

    public void SetCancelled(int racerId, int position)
    {
        SetResult(racerId, position, Timer.time);
        racerResults[position].cancelled = true;
    }

    public int GetPlayerResultIndex()
    {
        return System.Array.FindIndex(racerResults, result => result != null && result.racerID == 0);
    }

    public void SetPlayerReceivedDamage(bool received)
    {
        playerReceivedAnyDamage = received;
    }

    public void SetFinished()
    {
        isFinished = true;
    }

    /// <summary>
    /// The best trophy the player's result reaches: steps run from gold down, Position steps hold the
    /// place (1 for first), Checkpoints steps the checkpoints needed, and a duel is won in first place.
    /// </summary>
    GoalTrophy GetReachedTrophy()
    {
        int index = GetPlayerResultIndex();
        RaceResult result = racerResults[index];
        if (result.cancelled)
            return GoalTrophy.None;

        foreach (Goal.GoalStep step in map.goal.steps)
        {
            bool reached;
            switch (map.goal.type)
            {
                case GoalType.Checkpoints:
                    reached = result.otherGoalCount >= step.value;
                    break;
                case GoalType.DuelWin:
                    reached = index == 0;
                    break;
                default:
                    reached = index + 1 <= step.value;
                    break;
            }
            if (reached)
                return step.trophy;
        }
        return GoalTrophy.None;
    }

    /// <summary>
    /// The rewards of the goal steps reached and not collected before (the reached trophy and every
    /// lesser one), plus the gold and XP picked up on the track.
    /// </summary>
    public Reward GetTotalReward()
    {
        GoalTrophy trophy = GetReachedTrophy();
        int gold = GoldAcquiredByPlayer, vip = 0, exp = ExpAcquiredByPlayer;
        foreach (Goal.GoalStep step in map.goal.steps)
        {
            if (trophy != GoalTrophy.None && step.trophy >= trophy && !step.collected)
            {
                gold += step.reward.Gold;
                vip += step.reward.Vip;
                exp += step.reward.Exp;
            }
        }
        return new Reward(gold, vip, exp);
    }

    public void MarkRewardAsCollected()
    {
        map.goal.MarkCollected(GetReachedTrophy());
    }
}
