/*
 * Defines the catalogue passed to SoomlaStore.Initialize: no currencies, packs or categories, and
 * a single lifetime good bought through the platform market.
 */
using UnityEngine;

using Soomla;
using Soomla.Store;

public class myShopAssets : IStoreAssets {
	/// <summary>
	/// A lifetime good stays owned after one purchase; the same string serves as item ID and market
	/// product ID, and myShopInit matches purchases against ItemId.
	/// </summary>
	public static VirtualGood UNLOCK_ALL_LTVG = new LifetimeVG(
		"Unlock All Icons", // name
		"Unlock All Icons", // description
		"com.pz.multiplayertankbattles1338.unlockallicons", // item id
		new PurchaseWithMarket("com.pz.multiplayertankbattles1338.unlockallicons", 0.99));// the product id in the store


	
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{UNLOCK_ALL_LTVG};
	}
}
