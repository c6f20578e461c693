using UnityEngine;

/// <summary>
/// One shop item: name, header, label, what it gives and its store price. Tapping it goes to the
/// pane's ItemClicked.
/// </summary>
public class ShopDisplay : MonoBehaviour
{
	public string id;

	public ShopPane pane;
	public TextMesh nameDisplay;
	public TextMesh headerDisplay;
	public TextMesh labelDisplay;
	public TextMesh rewardDisplay;
	public TextMesh priceDisplay;

	bool isVideo;

	public bool IsVideo
	{
		get
		{
			return isVideo;
		}
	}

	public void Setup(ShopData data)
	{
		id = data.id;
		isVideo = data.isVideo;

		nameDisplay.text = data.displayName;
		headerDisplay.text = data.shopHeader;
		labelDisplay.text = data.shopLabel;

		string reward = data.IsSoftCurrency() ? data.softReward + " GOLD" : data.hardReward + " VIP";
		rewardDisplay.text = data.disablesAds ? reward + " + NO ADS" : reward;
	}

	public void SetPrice(string price)
	{
		priceDisplay.text = price;
	}

	void ClickAction()
	{
		pane.ItemClicked(id);
	}
}
