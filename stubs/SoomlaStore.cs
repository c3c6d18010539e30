// Stand-in for the Soomla store (billing service): the catalogue, purchase and restore calls and
// their static events. It never grants a purchase on its own: a purchase goes through only for a
// product that a test marked paid (StoreStandIn.MarkPaid); otherwise the market answers cancelled.
using System;
using System.Collections.Generic;
using Soomla.Store;

namespace Soomla
{
	public static class SoomlaMarker { }
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		VirtualGood[] GetGoods();
	}

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }

	public class PurchaseWithMarket
	{
		internal readonly string ProductId;
		/// <summary>
		/// The price argument is dropped in this stub, so no price can be read back from a product.
		/// </summary>
		public PurchaseWithMarket(string productId, double price) { ProductId = productId; }
	}

	public class PurchasableVirtualItem
	{
		internal readonly string Name;
		internal readonly PurchaseWithMarket Purchase;
		public readonly string ItemId;
		public string ID { get { return ItemId; } }
		protected PurchasableVirtualItem(string name, string itemId, PurchaseWithMarket purchase) { Name = name; ItemId = itemId; Purchase = purchase; }
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string itemId, PurchaseWithMarket purchase) : base(name, itemId, purchase) { }
	}

	public class LifetimeVG : VirtualGood
	{
		/// <summary>
		/// The description is ignored in this stub.
		/// </summary>
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchase) : base(name, itemId, purchase) { }
	}

	public static class StoreEvents
	{
		public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted, OnMarketPurchaseStarted, OnMarketPurchaseCancelled;
		public static event Action OnRestoreTransactionsStarted, OnSoomlaStoreInitialized;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;

		internal static void Initialized() { OnSoomlaStoreInitialized?.Invoke(); }

		internal static void Buy(PurchasableVirtualItem item, bool paid)
		{
			OnItemPurchaseStarted?.Invoke(item);
			OnMarketPurchaseStarted?.Invoke(item);
			if (!paid) { OnMarketPurchaseCancelled?.Invoke(item); return; }
			// The payload and the extra-info dictionary are always empty in this stub.
			OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
			OnItemPurchased?.Invoke(item, "");
		}

		internal static void Restore(List<VirtualGood> paid)
		{
			OnRestoreTransactionsStarted?.Invoke();
			foreach (VirtualGood good in paid) OnMarketPurchase?.Invoke(good, "", new Dictionary<string, string>());
			OnRestoreTransactionsFinished?.Invoke(true);
		}

		internal static void Clear()
		{
			OnItemPurchaseStarted = OnMarketPurchaseStarted = OnMarketPurchaseCancelled = null;
			OnRestoreTransactionsStarted = OnSoomlaStoreInitialized = null;
			OnRestoreTransactionsFinished = null;
			OnItemPurchased = null;
			OnMarketPurchase = null;
		}
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StandIns.StoreStandIn.Goods.Clear();
			// Only the goods are kept in this stub: the version, currencies, packs and categories
			// are never read.
			StandIns.StoreStandIn.Goods.AddRange(assets.GetGoods());
			StandIns.Engine.Print("store: initialised (goods: " + StandIns.StoreStandIn.Goods.Count + ")");
			StoreEvents.Initialized();
		}

		public static void RestoreTransactions()
		{
			List<VirtualGood> paid = StandIns.StoreStandIn.Goods.FindAll(g => StandIns.StoreStandIn.IsPaid(g));
			StandIns.Engine.Print("store: restore transactions, " + paid.Count + " restored");
			StoreEvents.Restore(paid);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			VirtualGood good = StandIns.StoreStandIn.Goods.Find(g => g.ItemId == itemId);
			// In this stub, an unknown id only prints a line, whereas the real
			// StoreInventory.BuyItem throws VirtualItemNotFoundException.
			if (good == null) { StandIns.Engine.Print("store: no item " + itemId); return; }
			bool paid = StandIns.StoreStandIn.IsPaid(good);
			StandIns.Engine.Print("store: buy " + good.Name + " - " + (paid ? "paid" : "not paid, cancelled"));
			StoreEvents.Buy(good, paid);
		}
	}
}

namespace StandIns
{
	public static class StoreStandIn
	{
		internal static readonly List<VirtualGood> Goods = new List<VirtualGood>();
		static readonly HashSet<string> paid = new HashSet<string>();

		public static void MarkPaid(string productId) { paid.Add(productId); }
		internal static bool IsPaid(PurchasableVirtualItem item) { return paid.Contains(item.Purchase.ProductId); }

		public static void Reset() { Goods.Clear(); paid.Clear(); StoreEvents.Clear(); }
	}
}
