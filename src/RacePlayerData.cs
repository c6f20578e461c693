/// <summary>
/// A racer of the current race: the driver's name and the car with its parameters.
/// </summary>
public class RacePlayerData
{
    public string name;
    public CarParams carParams;

    public string PrefabName { get { return carParams.data.prefabPath; } }

    public RacePlayerData(string name, CarParams carParams)
    {
        this.name = name;
        this.carParams = carParams;
    }
}
