using UnityEngine;

/// <summary>
/// The main pane's offer of the ongoing promo pack with its time left, counting down; hidden when
/// there is none.
/// </summary>
public class PromoPackMainDisplay : MonoBehaviour
{
	public TextMesh offerDisplay;

	public void Refresh()
	{
		PromoPackManager promos = DataManager.Instance.promoPackManager;
		gameObject.SetActive(promos.IsPromoOngoing);

		if(promos.IsPromoOngoing)
		{
			PromoPackData pack = promos.CurrentPack;
			CarData car = DataManager.Instance.carDataManager.Find(pack.carId);
			offerDisplay.text = "SPECIAL OFFER: " + car.displayName + " + " + pack.cashAmount + " GOLD + " + pack.vipAmount + " VIP\nENDS IN " + Helper.SecondsToTimeString(promos.SecondsLeft(pack));
			this.Reinvoke(Refresh, 1);
		}
	}
}
