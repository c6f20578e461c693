/*
 * Shows a labeled price with a gold or VIP icon and an optional wait time. An empty price hides
 * the amount and icon and moves the label to its no-price position. SetPrice and SetForNone both
 * go through SetPriceAndTime with zero seconds.
 */
using UnityEngine;

public class CarDetailsPrice : MonoBehaviour 
{
	public TextMesh priceDisplay;
	public TextMesh priceLabelDisplay;
	public SpriteRenderer iconDisplay;

	public GameObject timeGroup;
	public TextMesh timeDisplay;

	public float labelPosWithPrice;
	public float labelPosWithoutPrice;

	public void SetPrice(string label, Price price)
	{
		SetPriceAndTime(label, price, 0);
	}

	public void SetPriceAndTime(string label, Price price, int seconds)
	{
		priceLabelDisplay.text = label;

		if(price.HasNoPrices())
		{
			priceLabelDisplay.transform.SetLocalPositionX(labelPosWithoutPrice);
			priceDisplay.gameObject.SetActive(false);
			iconDisplay.gameObject.SetActive(false);
		}
		else
		{
			priceLabelDisplay.transform.SetLocalPositionX(labelPosWithPrice);
			priceDisplay.gameObject.SetActive(true);
			iconDisplay.gameObject.SetActive(true);
		}

		// Gold wins when both prices exist. With neither price, the text and sprite keep their old
		// values, but they were hidden above.
		if(price.HasGoldPrice())
		{
			iconDisplay.sprite = SpriteManager.Instance.menuGoldLight;
			priceDisplay.text = price.Gold.ToString();
		}
		else if(price.HasVipPrice())
		{
			iconDisplay.sprite = SpriteManager.Instance.menuVipLight;
			priceDisplay.text = price.Vip.ToString();
		}

		// timeGroup is optional. When it is present, it is shown only for a positive time.
		if(timeGroup)
		{
			timeGroup.SetActive(seconds > 0);
			timeDisplay.text = Helper.SecondsToTimeString(seconds);
		}
	}

	public void SetForNone(string label)
	{
		SetPriceAndTime(label, new Price(), 0);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
