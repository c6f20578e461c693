/*
 * Holds per-racer AI settings and hands out sideways lanes so AI cars spread across the track.
 * Awake sets the static instance, fills skill data from the current race's map AI data, then
 * builds the lanes. AICar reads GetSkillData once and calls OccupyRandomLane repeatedly, each call
 * freeing its previous lane. Lanes track occupancy by racer id, with −1 meaning free.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class AISkillData
{
    public float baseSkill;
    public float modifier;
    public float nitroFactor;

    public AISkillData(float baseSkill, float modifier, float nitroFactor)
    {
        this.baseSkill = baseSkill;
        this.modifier = modifier;
        this.nitroFactor = nitroFactor;
    }
}

[Serializable]
public class AILane
{
    private const int NoRacerId = -1;

    public int index;
    public float offset;
    public int occupyingRacer = NoRacerId;

    public void Occupy(int racerId)
    {
        occupyingRacer = racerId;
    }

    public void Unoccupy()
    {
        occupyingRacer = NoRacerId;
    }

    public bool IsOccupied()
    {
        return occupyingRacer != NoRacerId;
    }
}

public class AIManager : MonoBehaviour
{
    public static AIManager instance;

    private int racerCount;

    private float[] racerSkills;
    private float[] racerSkillModifiers;
    private AISkillData[] skillDatas;

    private float maxOffset = 5f;
    private float laneWidth = 0.5f;
    private List<AILane> lanes;

    private void Awake()
    {
        instance = this;

        var raceData = RaceData.current;

        var mapAIData = raceData.map.mapAIData;
        InitForRacerCount(raceData.RacerCount, mapAIData.skill, mapAIData.skillModifier, mapAIData.nitroFactor);

        GenerateLanes();
    }

    public void InitForRacerCount(int racerCount, float mapAISkill, float mapAISkillModifier, float mapAINitroFactor)
    {
        this.racerCount = racerCount;

        skillDatas = new AISkillData[racerCount];

        // Slot 0 gets neutral skill and no nitro; every other slot shares the map's values.
        skillDatas[0] = new AISkillData(1.0f, 0f, 0f);
        for (int i = 1; i < racerCount; i++)
        {
            skillDatas[i] = new AISkillData(mapAISkill, mapAISkillModifier, mapAINitroFactor);
        }
    }

    private void GenerateLanes()
    {
        // maxOffset 5 and width 0.5 give 10 lanes per side with offsets from −5 up to 4.5, 20
        // lanes in all, indexed left to right; 0.5 is exact in float, so the count does not drift.
        int positiveLanesCount = (int) (maxOffset / laneWidth);
        float maxLaneOffset = laneWidth * positiveLanesCount;

        int laneIndex = 0;

        lanes = new List<AILane>();

        for (float laneOffset = -maxLaneOffset; laneOffset < maxLaneOffset; laneOffset += laneWidth)
        {
            var lane = new AILane();
            lane.index = laneIndex;
            lane.offset = laneOffset;
            lanes.Add(lane);
            laneIndex++;
        }
    }

    private AILane GetInitialLane(int racerId)
    {
        if (racerCount == 4)
        {
            // With 20 lanes the interval is 5: racer 1 gets lane 5 (offset −2.5), racer 2 gets
            // lane 10 (0), and racers 3 and 0 get lane 0 (−5).
            int laneInterval = lanes.Count / racerCount;
            int laneKey = 0;
            switch (racerId)
            {
                case 1:
                    laneKey = 1;
                    break;
                case 2:
                    laneKey = 2;
                    break;
                case 3:
                    laneKey = 0;
                    break;
            }
            return lanes[laneInterval * laneKey];
        }
        if (racerCount > 1)
        {
            // Three racers give interval 6, so racer 1 gets lane 12 (offset 1) and racer 2 gets
            // lane 6 (−2).
            int laneInterval = lanes.Count / racerCount;
            // Racer 0 wraps round to lane 0, as it does with four racers.
            return lanes[laneInterval * (racerCount - racerId) % lanes.Count];
        }

        // A lone racer starts in the middle lane, index 10, offset 0.
        return lanes[lanes.Count / 2];
    }

    public AILane OccupyRandomLane(AILane currentLane, int racerId)
    {
        AILane newLane;
        if (currentLane != null)
        {
            currentLane.Unoccupy();
            // The choice is bounded by the nearest occupied lane on each side, found after freeing
            // the current lane, so the racer may stay put: at lane 8 with lanes 5 and 12 taken, it
            // picks from 6..11.
            int laneMinIndex = -1;
            int laneMaxIndex = lanes.Count;
            for (int i = currentLane.index - 1; i >= 0; i--)
            {
                if (lanes[i].IsOccupied())
                {
                    laneMinIndex = i;
                    break;
                }
            }

            for (int i = currentLane.index + 1; i < lanes.Count; i++)
            {
                if (lanes[i].IsOccupied())
                {
                    laneMaxIndex = i;
                    break;
                }
            }

            // Integer Random.Range excludes its upper bound, so occupied lanes are never chosen;
            // with no occupied neighbours the whole list is open.
            newLane = lanes[Random.Range(laneMinIndex + 1, laneMaxIndex)];
        }
        else
        {
            // The initial lane is assigned without checking whether another racer holds it.
            newLane = GetInitialLane(racerId);
        }

        newLane.Occupy(racerId);
        return newLane;
    }

    public AISkillData GetSkillData(int racerID)
    {
        // Fallback for missing data or ids past the end: full skill, no modifier, nitro factor 1.
        if (skillDatas == null || racerID >= skillDatas.Length)
        {
            return new AISkillData(1.0f, 0.0f, 1.0f);
        }

        return skillDatas[racerID];
    }
}
