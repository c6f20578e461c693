public class ShopData
{
    public string id;
    public int order;
    public int softReward;
    public int hardReward;
    public bool disablesAds;
    public bool isVideo;
    public string shopHeader;
    public string shopLabel;
    public int picIndex;
    public string displayName;
    public bool isBestWhenNotEnoughCurrency;

    /// <summary>
    /// Gold packs give soft currency; the rest give VIP.
    /// </summary>
    public bool IsSoftCurrency()
    {
        return softReward > 0;
    }
}
