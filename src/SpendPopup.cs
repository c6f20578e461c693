/*
 * Fills a spend confirmation popup with the action text and one or two price amounts, using the
 * dark gold and VIP icons.
 */
using UnityEngine;

public class SpendPopup : Popup
{
	public TextMesh tapActionDisplay;

	public GameObject priceObject;

	public TextMesh firstPriceDisplay;
	public SpriteRenderer firstPriceIcon;
	public TextMesh secondPriceDisplay;
	public SpriteRenderer secondPriceIcon;

	public void SetPrice(Price price, string actionName)
	{
		tapActionDisplay.text = actionName;

		// With both prices, gold goes in the first slot and VIP in the second.
		if(price.HasBothPrices())
		{
			firstPriceDisplay.text = price.Gold.ToString();
			firstPriceIcon.sprite = SpriteManager.Instance.menuGoldDark;

			secondPriceDisplay.text = price.Vip.ToString();
			secondPriceIcon.sprite = SpriteManager.Instance.menuVipDark;
		}
		else
		{
			// A single-currency price hides the second slot. Gold is shown if present, and
			// otherwise the VIP amount is shown, even when it is zero.
			secondPriceDisplay.gameObject.SetActive(false);
			secondPriceIcon.gameObject.SetActive(false);

			if(price.HasGoldPrice())
			{
				firstPriceDisplay.text = price.Gold.ToString();
				firstPriceIcon.sprite = SpriteManager.Instance.menuGoldDark;
			}
			else
			{
				firstPriceDisplay.text = price.Vip.ToString();
				firstPriceIcon.sprite = SpriteManager.Instance.menuVipDark;
			}
		}
	}

}
