/// <summary>
/// Prices and rewards as the menu's labels spell them, e.g. "500 GOLD + 5 VIP".
/// </summary>
public static class MenuText
{
	public static string PriceToText(Price price)
	{
		if(price.HasBothPrices())
		{
			return price.Gold + " GOLD + " + price.Vip + " VIP";
		}
		if(price.HasGoldPrice())
		{
			return price.Gold + " GOLD";
		}
		return price.HasVipPrice() ? price.Vip + " VIP" : "FREE";
	}

	public static string RewardToText(Reward reward)
	{
		return reward.Gold + " GOLD, " + reward.Vip + " VIP, " + reward.Exp + " XP";
	}
}
