using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bonus pickups of a track. Each bonus of the map with an amount gets a row of pickups across
/// the track, one per racer, spread evenly along the path; every racer driving through a row takes
/// one pickup and gets that bonus once.
/// </summary>
public class TrackBonusSet : MonoBehaviour
{
    private const string prefabDirPath = "Prefabs/Bonuses/";

    public float rowWidth = 10f;
    // A racer takes a row's bonus within this distance of the row's centre on the ground plane.
    public float pickDistance = 7f;

    int racerCount;
    MapBonusSet bonusSet;
    readonly List<BonusRow> rows = new List<BonusRow>();

    enum BonusType { Gold, Exp, Nitro, Repair }

    class BonusRow
    {
        public BonusType type;
        public int amount;
        public Transform center;
        public List<Transform> pickups = new List<Transform>();
        public bool[] takenBy;
    }

    public static void Create(int racerCount, MapBonusSet bonusSet)
    {
        TrackBonusSet set = new GameObject("TrackBonusSet").AddComponent<TrackBonusSet>();
        set.racerCount = racerCount;
        set.bonusSet = bonusSet;
    }

    /// <summary>
    /// Runs after the track has set up its path, which happens after this set is created.
    /// </summary>
    void Start()
    {
        List<BonusRow> wanted = new List<BonusRow>();
        AddRow(wanted, BonusType.Gold, bonusSet.goldBonus);
        AddRow(wanted, BonusType.Exp, bonusSet.expBonus);
        AddRow(wanted, BonusType.Nitro, bonusSet.nitroBonus);
        AddRow(wanted, BonusType.Repair, bonusSet.repairBonus);

        Transform[] points = TrackController.instance.points;
        for (int i = 0; i < wanted.Count; i++)
        {
            BonusRow row = wanted[i];
            // Example: two bonuses on a 60 point path sit at points 20 and 40.
            row.center = points[(i + 1) * points.Length / (wanted.Count + 1)];
            for (int r = 0; r < racerCount; r++)
            {
                Transform pickup = CreationHelper.Spawn<Transform>(prefabDirPath + row.type);
                pickup.parent = transform;
                pickup.position = row.center.TransformPoint(((r + 0.5f) / racerCount - 0.5f) * rowWidth, 0, 0);
                row.pickups.Add(pickup);
            }
            rows.Add(row);
        }
    }

    void AddRow(List<BonusRow> wanted, BonusType type, MapBonus bonus)
    {
        if (bonus.amount > 0)
            wanted.Add(new BonusRow { type = type, amount = bonus.amount, takenBy = new bool[racerCount] });
    }

    void Update()
    {
        Car[] cars = GameController.instance.cars;
        foreach (BonusRow row in rows)
        {
            foreach (Car car in cars)
            {
                Vector3 offset = car.transform.position - row.center.position;
                offset.y = 0;
                if (!row.takenBy[car.id] && offset.magnitude < pickDistance)
                {
                    row.takenBy[car.id] = true;
                    TakeNearestPickup(row, car.transform.position);
                    Use(row, car);
                }
            }
        }
    }

    void TakeNearestPickup(BonusRow row, Vector3 position)
    {
        Transform nearest = null;
        foreach (Transform pickup in row.pickups)
        {
            if (pickup.gameObject.activeSelf && (!nearest || (pickup.position - position).sqrMagnitude < (nearest.position - position).sqrMagnitude))
                nearest = pickup;
        }
        if (nearest)
            nearest.gameObject.SetActive(false);
    }

    void Use(BonusRow row, Car car)
    {
        switch (row.type)
        {
            case BonusType.Gold:
                GameController.instance.RacerUsedGoldBonus(car.id, row.amount);
                break;
            case BonusType.Exp:
                GameController.instance.RacerUsedExpBonus(car.id, row.amount);
                break;
            case BonusType.Nitro:
                car.RefillNitro(row.amount);
                break;
            case BonusType.Repair:
                car.HealPoints(row.amount);
                break;
        }

        if (car.isPlayer)
            SFXManager.Instance.PlayBonusSound();
    }
}
