/*
 * Drives one stat's upgrade row: the current and next stat bars, the gain, the price, the
 * remaining time and an action button. Refresh reads the DataProperty and picks one of three
 * states: ready to upgrade, upgrading with a countdown, or maxed out. The button is given this
 * object and the names "Upgrade" or "Skip". Each of those opens a confirm popup, and on confirm it
 * spends currentPrice and tells parent to save the car. currentPrice holds whatever SetPrice last
 * stored, so it is either the upgrade price or the skip price.
 */
using UnityEngine;

public class CarDetailsUpgradeGroup : MonoBehaviour 
{
	public CarDetailsUpgradeWindow parent;
	private DataProperty currentDataProperty;
	public CarStatBar currentStatBar;
	public CarStatBar nextUpgradeStatBar;

	public TextMesh powerDisplay;
	
	public GameObject timeGroup;
	public TextMesh timeDisplay;
	
	public GameObject priceGroup;
	public TextMesh priceDisplay;
	public SpriteRenderer priceIcon;

	private int secondsToGo;
	
	enum UpgradeState
	{
		ReadyToUpgrade,
		Upgrading,
		CantUpgrade,
	}

	public ColoredMenuButtonWithLabel button;
	public GameObject exclamationMark;
	public bool showChangeInsteadOfPower;

	/// <summary>
	/// currentValue stays -1 until Refresh(int) is called. After that, hasCurrentValue stays true,
	/// so later Refresh() calls keep passing the stored value to both stat bars.
	/// </summary>
	private int currentValue = -1;
	private bool hasCurrentValue;
	private Price currentPrice;

	public void Set(DataProperty property, int currentValue)
	{
		currentDataProperty = property;
		Refresh(currentValue);
	}

	public void Set(DataProperty property)
	{
		currentDataProperty = property;
		Refresh();
	}

	public void Refresh(int currentValue)
	{
		hasCurrentValue = true;
		this.currentValue = currentValue;
		Refresh();
	}

	private CarStatType GetCurrentStatType()
	{
		return currentStatBar.statType;
	}

	public void Refresh()
	{
		// Cancels any pending Tick and delayed Refresh before working out the state again, so an
		// old countdown cannot keep running.
		CancelInvoke();

		//SET UP Current Stat
		if(!hasCurrentValue)
		{
			currentStatBar.SetForNext(currentDataProperty);
		}
		else
		{
			currentStatBar.SetForNext(currentDataProperty, currentValue);
		}

		//SET UP Next Upgrade
		if(currentDataProperty.HasNextLevel)
		{
			if(!hasCurrentValue)
			{
				nextUpgradeStatBar.SetForUpgrade(currentDataProperty);
			}
			else
			{
				nextUpgradeStatBar.SetForUpgrade(currentDataProperty, currentValue);
			}

			priceGroup.SetActive(true);
			timeGroup.SetActive(true);

			if(powerDisplay)
			{
				if(showChangeInsteadOfPower)
				{
					// The gain shown is next minus current, so current 120 and next 150 shows
					// "+30". showChangeInsteadOfPower chooses raw values over power values.
					powerDisplay.text = "+" + (currentDataProperty.NextValue - currentDataProperty.CurrentValue);
				}
				else
				{
					powerDisplay.text = "+" + (currentDataProperty.NextPower - currentDataProperty.CurrentPower);
				}
			}
			
			if(currentDataProperty.IsUpgrading())
			{
				// If the timer has already run out, the upgrade is finished here and Refresh runs
				// again to show the new level. HP upgrades also notify parent.
				if(currentDataProperty.IsUpgradeFinishPending())
				{
					currentDataProperty.FinishUpgrade();
					if(GetCurrentStatType() == CarStatType.Hp)
					{
						parent.HPUpgradeFinished();
					}
					Refresh();
				}
				else
				{
					// While upgrading, the price shown and stored is the skip price, so the
					// button's Skip spends it.
					StartTicker(currentDataProperty.UpgradeSecondsLeft);
					SetPrice(currentDataProperty.NextSkipPrice);
					SetButton(UpgradeState.Upgrading);
				}
			}
			else
			{
				StopTicker();
				SetUpgradeTime(currentDataProperty.NextDelay);
				SetButton(UpgradeState.ReadyToUpgrade);
				SetPrice(currentDataProperty.NextPrice);

				if(exclamationMark)
				{
					// The exclamation mark shows only when the player can afford the next upgrade
					// right now.
					exclamationMark.SetActive(PlayerData.CanSpendResources(currentDataProperty.NextPrice));
				}
			}
		}
		else
		{
			nextUpgradeStatBar.SetForMax();

			priceGroup.SetActive(false);
			timeGroup.SetActive(false);
			SetButton(UpgradeState.CantUpgrade);
			if(exclamationMark)
			{
				exclamationMark.SetActive(false);
			}

			if(powerDisplay)
			{
				powerDisplay.text = "MAX";
			}
		}
	}

	public void RefreshForInf()
	{
		Refresh();
		// Runs the normal Refresh first, then overrides the current bar and the gain text.
		currentStatBar.SetForInf();
		
		if(powerDisplay)
		{
			powerDisplay.text = "-";
		}
	}

	public void RefreshForNextInf()
	{
		Refresh();

		if(powerDisplay)
		{
			powerDisplay.text = "INF";
		}
	}

	public void StartTicker(int seconds)
	{
		secondsToGo = seconds;
		Tick();
		this.ReinvokeRepeating(Tick, 1,1);
		// A Refresh is scheduled one second after the countdown should reach zero. That Refresh
		// finds the upgrade pending and finishes it.
		this.Reinvoke(Refresh, seconds + 1);
	}

	private void Tick()
	{
		SetUpgradeTime(secondsToGo);
		// The counter stops at zero instead of going negative, and the scheduled Refresh takes
		// over from there.
		if(secondsToGo > 0)
		{
			secondsToGo--;
		}
	}

	public void StopTicker()
	{
		this.CancelInvoke(Tick);
	}

	public void SetUpgradeTime(int upgradeSeconds)
	{
		timeDisplay.text = Timer.FormatSeconds(upgradeSeconds);
	}

	public void SetPrice(Price price)
	{
		currentPrice = price;
		if(price.HasGoldPrice())
		{
			priceIcon.sprite = SpriteManager.Instance.menuGoldLight;
			priceDisplay.text = price.Gold.ToString();
		}
		else if(price.HasVipPrice())
		{
			priceIcon.sprite = SpriteManager.Instance.menuVipLight;
			priceDisplay.text = price.Vip.ToString();
		}
	}

	private void SetButton(UpgradeState state)
	{
		switch (state)
		{
			case UpgradeState.ReadyToUpgrade:
				button.Set(this, "Upgrade", MenuButtonColor.Green, "UPGRADE");
				break;
			
			case UpgradeState.Upgrading:
				button.Set(this, "Skip", MenuButtonColor.Yellow, "SKIP");
				break;

			case UpgradeState.CantUpgrade:
				button.Toggle(false);
				break;
		}
	}

	private void Upgrade()
	{
		if(PlayerData.CanSpendResources(currentPrice))
		{
			PopupManager.CreateSpendConfirmPopup(currentPrice,
			                                     ConfirmUpgrade,
			                                     null,
			                                     "UPGRADE",
			                                     "ARE YOU SURE YOU WANT\n TO UPGRADE THIS STAT?", "UPGRADE");
		}
		else
		{
			// The insufficient-funds popup key depends on the stat. HP uses a per-car key that
			// includes the car id, and other stats share one key. The suffix is ".cash" for a gold
			// price and ".vip" otherwise.
			string popupPath = currentStatBar.statType == CarStatType.Hp ? "purchase.car"+parent.Car.id+".upgrade.fuel.not_enough" :
															 			   "purchase.upgrade.part.not_enough";

			popupPath += currentPrice.HasGoldPrice() ? ".cash" : ".vip";
			PopupManager.CreateInsufficientFundsPopup(currentPrice, popupPath);
		}
	}

	private void ConfirmUpgrade()
	{
		// Affordability is checked again at confirm time. If the spend fails, nothing changes.
		if(PlayerData.TrySpendingResources(currentPrice))
		{
			currentDataProperty.StartUpgrade();
			parent.SaveCar();
			parent.UpgradeChanged();
			Notifications.Instance.AskForNotifs();
		}
	}

	public void FullUpgrade()
	{
		// Unlike Upgrade, this needs no price and shows no popup.
		currentDataProperty.FullUpgrade();
		parent.SaveCar();
		Refresh();
	}

	private void Skip()
	{
		if(PlayerData.CanSpendResources(currentPrice))
		{
			PopupManager.CreateSpendConfirmPopup(currentPrice,
			                                     ConfirmSkip,
			                                     null,
			                                     "SKIP TIME",
			                                     "ARE YOU SURE YOU WANT\n TO SKIP THE WAIT?", "SKIP");
		}
		else
		{
			string popupPath = "purchase.car"+parent.Car.id+".upgrade.skip_time.not_enough";
			popupPath += currentPrice.HasGoldPrice() ? ".cash" : ".vip";
			PopupManager.CreateInsufficientFundsPopup(currentPrice, popupPath);
		}
	}

	private void ConfirmSkip()
	{
		if(PlayerData.TrySpendingResources(currentPrice))
		{
			currentDataProperty.FinishUpgrade();
			
			if(GetCurrentStatType() == CarStatType.Hp)
			{
				parent.HPUpgradeFinished();
			}
			
			parent.SaveCar();
			parent.UpgradeChanged();
		}
	}

}
