/// <summary>
/// One promo pack; PromoPackManager keys saved bought and shown state by id, and matches iapId on
/// purchase.
/// </summary>
public class PromoPackData
{
    public bool isStarter;
    public string id;
    public string carId;
    public int minimumRace;
    public int cashAmount;
    public int vipAmount;
    public int durationHours;
    public bool infiniteEnergy;
    public string iapId;
}
