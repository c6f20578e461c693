using UnityEngine;

/// <summary>
/// The free-video button over the menu; a watched video pays the shop's video item reward.
/// </summary>
public class InstantVideo : MonoBehaviour
{
	public static InstantVideo instance;

	public GameObject button;

	bool canShow;
	bool hasAd;
	bool isConnected;

	void Awake()
	{
		instance = this;

		// Hidden while the start loader covers the menu; the loader allows it when it hides.
		canShow = Loader.loaderDone;
		isConnected = Device.IsConnected();
		Refresh();
	}

	public static void HandleShowResult(bool success)
	{
		if(!success)
		{
			return;
		}

		foreach(ShopData item in DataManager.Instance.shopDataManager.shopItems)
		{
			if(item.isVideo)
			{
				if(item.IsSoftCurrency())
				{
					PlayerData.AddGold(item.softReward);
				}
				else
				{
					PlayerData.AddVip(item.hardReward);
				}
				return;
			}
		}
	}

	public void SetCanShow(bool canShow)
	{
		this.canShow = canShow;
		Refresh();
	}

	public void SetHasAd(bool hasAd)
	{
		this.hasAd = hasAd;
	}

	public void ConnectionStateChanged(bool available)
	{
		isConnected = available;
	}

	void Refresh()
	{
		button.SetActive(canShow);
	}

	void WatchVideoAction()
	{
		if(isConnected && hasAd && AdManager.IsRewardedVideoReady())
		{
			AdManager.Instance.PlayVideoAd();
		}
		else
		{
			PopupManager.CreatePopup(PopupType.Info, null, null, "VIDEO", "NO VIDEO IS READY\nAT THE MOMENT");
		}
	}
}
