/*
 * Connects the game's shop items to Unibill purchases. Init registers the Unibill callbacks,
 * builds product definitions for the current platform and fills two maps between game ids and
 * store skus. The ready callback sets isReady and fires Initd. PurchaseItem turns an id into a sku
 * and starts a purchase under a static lock, which a success, a failure or a restore releases. A
 * completed purchase is mapped back to an id, classified against shop, car, car-upgrade, mode and
 * pack data, and rewarded. It is then announced through ItemPurchasedEvent, and any pending extra
 * reward is granted once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unibill;

/// <summary>
/// Store manages in app purchase request and result.
/// </summary>
public class StoreManager : MonoBehaviour
{
	
	/// <summary>
	/// False until Unibill reports SUCCESS; after a failed initialisation it stays false and
	/// PurchaseItem returns at once.
	/// </summary>
	private static bool	isReady = false; // record if the store is ready or not
	
	// Prevent from Continuous Purchase
	public static	bool	IsLocked = false;
	
	/// <summary>
	/// Filled only by Init. Items with an empty sku are skipped, and a repeated sku or id
	/// overwrites the earlier entry.
	/// </summary>
	private static	Dictionary<string, string>	skuToId = new Dictionary<string, string>();
	private static	Dictionary<string, string>	idToSku = new Dictionary<string, string>();
	
	public static event Action<string> ItemPurchasedEvent;
	public static event Action<string> ItemPurchaseFailedEvent;
	public static event Action Initd;

	/// <summary>
	/// Extra reward granted with the next successful purchase, then cleared; a failed purchase
	/// clears it too.
	/// </summary>
	public static Reward AdditionalPurchaseReward {get; set;}
	public static string AdditionalPurchaseEvent {get; set;}
	
	public static string CurrencyEventOverride{get; set;}
	/// <summary>
	/// Initialize the store controller
	/// </summary>
	public static void Init ()
	{
		// Get skus from stored product dictionary and create product data intances
		Unibiller.onBillerReady += Initialized;
		Unibiller.onPurchaseCompleteEvent += ItemPurchaseSucceeded;
		Unibiller.onPurchaseFailed += ItemPurchaseFailed;
		Unibiller.onPurchaseRefunded += ItemPurchaseRefunded;
		Unibiller.onTransactionsRestored += ItemPurchaseRestored;

		IAPDefinition[] currIaps = DataManager.Instance.shopDataManager.GetCurrentPlatformIAPs();
		
		// Transfer IAPDefinition to ProductDefinition
		List<ProductDefinition> productList = new List<ProductDefinition>();
		foreach(IAPDefinition p in currIaps)
		{
			if(string.IsNullOrEmpty(p.sku))
				continue;

			// Consumable items become consumable products; every other type is registered as
			// non-consumable.
			ProductDefinition product = new ProductDefinition(p.sku, p.type == IAPDefinition.IAPType.Consumable ? PurchaseType.Consumable : PurchaseType.NonConsumable);
			productList.Add(product);
			
			skuToId[p.sku] = p.id;
			idToSku[p.id] = p.sku;
		}
		
		//Initialize Unibill
		Unibiller.Initialise(productList);
	}
	
	private static void Initialized(UnibillState state)
	{
		// Initd fires whether initialisation succeeded or failed.
		isReady = (state == UnibillState.SUCCESS);
		
		// Call inited action
		if(Initd != null)
			Initd();
	}
	
	private static void ItemPurchaseSucceeded(PurchaseEvent purchaseData)
	{
		// The store item id is passed on as the sku and turned back into a game id in
		// OnItemPurchased.
		OnItemPurchased(purchaseData.PurchasedItem.Id, purchaseData.Receipt, purchaseData.TransactionId);
		
		IsLocked = false;
	}
	
	private static void ItemPurchaseFailed(PurchaseFailedEvent purchaseData)
	{
		OnItemPurchaseFailed(purchaseData.PurchasedItem.Id);
		
		IsLocked = false;
	}
	
	private static void ItemPurchaseRefunded(PurchasableItem item)
	{
	}
	
	private static void ItemPurchaseRestored(bool restored)
	{
		// A restore only releases the lock; nothing is granted here.
		IsLocked = false;
	}
	
	private static string GetSku(string id)
	{
		string sku;
		if(!idToSku.TryGetValue(id, out sku))
		{
			return string.Empty;
		}
		
		return sku;
	}
	
	private static string GetId(string sku)
	{
		string id;
		if(!skuToId.TryGetValue(sku, out id))
		{
			return string.Empty;
		}
		
		return id;
	}
	
	public static void PurchaseItem(string itemId)
	{
		if(!isReady)
		{
			return;
		}
		
		if(IsLocked)
		{
			return;
		}
		
		// The lock stays set until one of the Unibill callbacks clears it.
		IsLocked = true;
		
		// An id that Init never registered gives an empty sku, which is still passed to Unibill.
		string sku = GetSku(itemId);
		Unibiller.initiatePurchase(sku, string.Empty);
	}
	
	public static string GetPriceStringFor(string id)
	{
		// Uses the indexer, so an id not registered by Init throws KeyNotFoundException; a store
		// item that cannot be found returns an empty string.
		string sku = idToSku[id];
		PurchasableItem item = Unibiller.GetPurchasableItemById(sku);
		if(item != null) return item.localizedPriceString;
		return string.Empty;
	}
	
	private static void OnItemPurchased(string sku, string receipt, string appleTransactionId)
	{
		string id = GetId(sku);

		// The checks run in this order and only the first match is awarded. A pack id matches, but
		// this method grants nothing for it.
		if(IsCurrencyIAP(id))
		{
			AwardCurrency(id);
		}
		else if(IsCarPurchaseIAP(id))
		{
			AwardCar(id);
		}
		else if(IsCarUpgradeIAP(id))
		{
			AwardCarUpgrades(id);
		}
		else if( IsModeUnlockIAP( id ) )
		{
			AwardGameMode( id );
		}
		else if(IsPackIAP(id))
		{
		}
		
		// Invoke events
		if(ItemPurchasedEvent != null)
			ItemPurchasedEvent(id);
		
		// Listeners of ItemPurchasedEvent still see the pending extra reward and event, which are
		// cleared only after the listeners run.
		if (AdditionalPurchaseReward != null)
		{
			PlayerData.AddReward(AdditionalPurchaseReward);
			AdditionalPurchaseReward = null;
			AdditionalPurchaseEvent = null;
		}
		
		CurrencyEventOverride = null;
	}
	
	private static void OnItemPurchaseFailed(string sku)
	{
		string id = GetId(sku);
		
		SessionInfo.AddIAPFailedTime(id);

		// On failure these are cleared before ItemPurchaseFailedEvent runs, so its listeners see
		// them as null.
		AdditionalPurchaseReward = null;
		AdditionalPurchaseEvent = null;
		CurrencyEventOverride = null;
		
		// Invoke purchase failed event
		if(ItemPurchaseFailedEvent != null)
			ItemPurchaseFailedEvent(id);
	}
	
	public static bool IsCurrencyIAP(string id)
	{
		// Any id with shop data counts as currency, and since this check comes first it outranks
		// the other kinds.
		bool isCurrencyIAP = DataManager.Instance.shopDataManager.GetData(id) != null;
		return isCurrencyIAP;
	}
	public static bool IsCarPurchaseIAP(string id)
	{
		bool isCarPurchaseIAP = DataManager.Instance.carDataManager.Find(cd=>cd.purchaseId == id) != null;
		return isCarPurchaseIAP;
	}
	public static bool IsCarUpgradeIAP(string id)
	{
		bool isCarUpgradeIAP = DataManager.Instance.carDataManager.Find(cd=>cd.upgradePurchaseId == id) != null;
		return isCarUpgradeIAP;
	}
	public static bool IsPackIAP(string id)
	{
		bool isPackIAP = DataManager.Instance.promoPackManager.FindPack(pack=>pack.iapId == id) != null;
		return isPackIAP;
	}
	public static bool IsModeUnlockIAP(string id)
	{
		bool isModeUnlockIAP = DataManager.Instance.chapterDataManager.Default.FindMode(m=>m.purchaseId == id) != null;
		return isModeUnlockIAP;
	}
	
	private static void AwardCurrency(string id)
	{
		ShopData data = DataManager.Instance.shopDataManager.GetData(id);
		if(data != null)
		{
			// Soft-currency items add gold from softReward; all others add VIP from hardReward.
			if(data.IsSoftCurrency())
				PlayerData.AddGold(data.softReward);
			else
				PlayerData.AddVip(data.hardReward);
			
			if(data.disablesAds)
			{
				PlayerData.SetPremium();
			}
		}
	}
	
	private static void AwardCarUpgrades(string purchaseId)
	{
		CarData data = DataManager.Instance.carDataManager.Find(cd=>cd.upgradePurchaseId == purchaseId);
		if(data)
		{
			// Raises the car to its maximum upgrades and saves it straight away.
			data.UpgradeToMax();
			data.Save(true);
			
			// Premium
			if(data.disableAdsWhenUpgradedViaIAP)
			{
				PlayerData.SetPremium();
			}
		}

		// The current pane refreshes even when no car matches the id.
		if(MenuControl.instance)
			MenuControl.instance.RefreshCurrentPane();
	}
	
	private static void AwardCar(string purchaseId)
	{
		CarData data = DataManager.Instance.carDataManager.Find(cd=>cd.purchaseId == purchaseId);
		if(data)
		{
			data.Buy();
			data.Refresh(true);
			
			// Premium
			if(data.disableAdsWhenPurchasedViaIAP)
			{
				PlayerData.SetPremium();
			}
		}

		if(MenuControl.instance)
			MenuControl.instance.RefreshCurrentPane();
	}
	
	private static void AwardGameMode( string purchaseId )
	{
		GameModeData data = DataManager.Instance.chapterDataManager.Default.FindMode( m => m.purchaseId == purchaseId);
		if( data )
		{
			data.Unlock();
			// Any mode unlocked here marks the player premium; there is no per-item flag as there
			// is for cars.
			PlayerData.SetPremium();
			
			if( MenuControl.instance )
				MenuControl.instance.gameModePane.Refresh();
		}
	}
	
	private static string GetTag()
	{
		return "[StoreManager] ";
	}
}
