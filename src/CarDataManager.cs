using System;
using UnityEngine;

/// <summary>
/// The cars of the data file, in sheet order once loaded.
/// </summary>
public class CarDataManager : MonoBehaviour
{
    public CarData[] datas;
    public float defaultGyroLimit;
    public float steeringDampenFactor;
    public float steeringDampenThreshold;

    public CarData LastChosen { get; set; }

    public int Count { get { return datas.Length; } }

    public CarData this[int index] { get { return datas[index]; } }

    public CarData Find(string id)
    {
        return Array.Find(datas, c => c.id == id);
    }

    public CarData Find(Predicate<CarData> match)
    {
        return Array.Find(datas, match);
    }
}
