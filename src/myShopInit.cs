/*
 * Subscribes to Soomla store events and initializes the store at most once while
 * gameInfoController.control keeps its soomlaActive flag. A completed market purchase of the
 * unlock-all good calls basePicker.buyAllIconsWithRealCash; the other subscribed handlers do
 * nothing.
 */
using UnityEngine;

using Soomla;
using Soomla.Store;

public class myShopInit : MonoBehaviour {

	public GameObject basePickerRef;

	/// <summary>
	/// Handlers are added on every Start, while store initialization is guarded separately by the
	/// flag below.
	/// </summary>
	void Start () {
		// setup:
		StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
		StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnMarketPurchase += (pvi, str, dic) => 
		{
			Debug.Log("something has been purchased, but what??");
			// The ID check keeps any other purchased item from unlocking all icons.
			if (pvi.ID == myShopAssets.UNLOCK_ALL_LTVG.ItemId)
			{
				
				basePickerRef.GetComponent<basePicker>().buyAllIconsWithRealCash();
			}
		};
		StoreEvents.OnItemPurchased += OnItemPurchased;		
		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;

		
		// The flag outlives scene reloads, so a repeated Start does not initialize the store a
		// second time.
		if (!gameInfoController.control.soomlaActive) {
			// SOOMLA SETUP !!!WAY IMPORTANT!!!
			SoomlaStore.Initialize (new myShopAssets());
			gameInfoController.control.soomlaActive = true;
			Debug.Log("soomla initialized");
		}
	}

	public void onRestoreTransactionsStarted(){

	}
	public void onRestoreTransactionsFinished(bool success){
	}
	private void OnItemPurchaseStarted(PurchasableVirtualItem pvi) {
	}
	private void OnMarketPurchaseStarted(PurchasableVirtualItem pvi) {
	}
	private void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, string payload, string str) {
	}
	private void OnItemPurchased(PurchasableVirtualItem pvi, string payload) {
	}
	private void OnSoomlaStoreInitialized() {
	}
	
	private void OnMarketPurchaseCancelled(PurchasableVirtualItem item) {
	}

}
