/*
 * Writes the bought item's name and the gain with its unit, then shows the window.
 */
using UnityEngine;

/// <summary>
/// Tells what a shop purchase gave.
/// </summary>
public class ShopPurchasedWindow : Window
{
	/// <summary>
	/// Nested here, so code outside this class names it ShopPurchasedWindow.CurrencyType.
	/// </summary>
	public enum CurrencyType
	{
		SoftCurrency,
		HardCurrency,
	}

	public TextMesh itemDisplay;
	public TextMesh amountDisplay;

	public void Show(CurrencyType currencyType, int amount, string itemName)
	{
		itemDisplay.text = itemName;
		amountDisplay.text = "+" + amount + (currencyType == CurrencyType.SoftCurrency ? " GOLD" : " VIP");
		Show();
	}
}
