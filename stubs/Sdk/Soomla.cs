// Stand-in for the SOOMLA store SDK (Soomla.Store): a billing stand-in whose purchases answer unpaid unless a test calls SoomlaStore.PayNextPurchase; balances live in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        public string Name;
        public string Description;
        public string ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }

        public int GetBalance()
        {
            return StoreInventory.GetItemBalance(ItemId);
        }

        public override string ToString()
        {
            return GetType().Name + " " + ItemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
        {
        }
    }

    public class MarketItem
    {
        public string ProductId;
        public double Price;
        public string MarketPriceAndCurrency;
        public string MarketTitle;
        public string MarketCurrencyCode;

        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }

    public class PurchaseWithMarket
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, price))
        {
        }

        public PurchaseWithMarket(MarketItem marketItem)
        {
            MarketItem = marketItem;
        }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseWithMarket PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class EquippableVG : LifetimeVG
    {
        public EquippableVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class UpgradeVG : LifetimeVG
    {
        public UpgradeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    public class VirtualCategory
    {
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action OnBillingSupported = delegate { };
        public static Action OnBillingNotSupported = delegate { };
        public static Action OnIabServiceStarted = delegate { };
        public static Action OnIabServiceStopped = delegate { };
        public static Action OnRestoreTransactionsStarted = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
        public static Action<string> OnUnexpectedErrorInStore = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<EquippableVG> OnGoodEquipped = delegate { };
        public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
    }

    public static class SoomlaStore
    {
        internal static Dictionary<string, PurchasableVirtualItem> Items = new Dictionary<string, PurchasableVirtualItem>();
        static bool payNext;

        // For tests: the next billing answer pays instead of cancelling.
        public static void PayNextPurchase()
        {
            payNext = true;
        }

        internal static bool TakePayment()
        {
            bool paid = payNext;
            payNext = false;
            return paid;
        }

        /// <summary>
        /// Only goods and currency packs are registered. The refresh below builds each price text
        /// from the asset's own price in yen instead of asking the market.
        /// </summary>
        public static void Initialize(IStoreAssets assets)
        {
            Items.Clear();
            foreach (PurchasableVirtualItem item in assets.GetGoods().Concat<PurchasableVirtualItem>(assets.GetCurrencyPacks()))
            {
                Items[item.ItemId] = item;
            }
            Debug.Log("[Soomla] store initialized with " + Items.Count + " items");
            StandIn.Engine.Later(0, () =>
            {
                StoreEvents.OnSoomlaStoreInitialized();
                var market = Items.Values.Select(i => i.PurchaseType.MarketItem).ToList();
                foreach (PurchasableVirtualItem item in Items.Values)
                {
                    MarketItem m = item.PurchaseType.MarketItem;
                    m.MarketPriceAndCurrency = "￥" + m.Price.ToString("0", CultureInfo.InvariantCulture);
                    m.MarketTitle = item.Name;
                    m.MarketCurrencyCode = "JPY";
                }
                StoreEvents.OnMarketItemsRefreshFinished(market);
            });
        }

        /// <summary>
        /// Nothing is restored from a store. Balances live only in memory, so after a restart every
        /// item reads zero, whereas SOOMLA keeps balances in its local storage.
        /// </summary>
        public static void RestoreTransactions()
        {
            Debug.Log("[Soomla] restore started");
            StandIn.Engine.Later(0, () => StoreEvents.OnRestoreTransactionsStarted());
            StandIn.Engine.Later(1, () =>
            {
                Debug.Log("[Soomla] restore finished: " + string.Join(", ", Items.Keys.Select(id => id + "=" + StoreInventory.GetItemBalance(id))));
                StoreEvents.OnRestoreTransactionsFinished(true);
            });
        }
    }

    public static class StoreInventory
    {
        static Dictionary<string, int> balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            int balance;
            return balances.TryGetValue(itemId, out balance) ? balance : 0;
        }

        /// <summary>
        /// An unknown id is reported later through OnUnexpectedErrorInStore, where SOOMLA throws
        /// VirtualItemNotFoundException.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem pvi;
            if (!SoomlaStore.Items.TryGetValue(itemId, out pvi))
            {
                StandIn.Engine.Later(0, () => StoreEvents.OnUnexpectedErrorInStore("item not found: " + itemId));
                return;
            }
            Debug.Log("[Soomla] purchase started " + itemId);
            StoreEvents.OnMarketPurchaseStarted(pvi);
            StandIn.Engine.Later(1, () =>
            {
                if (!SoomlaStore.TakePayment())
                {
                    Debug.Log("[Soomla] purchase cancelled (unpaid) " + itemId);
                    StoreEvents.OnMarketPurchaseCancelled(pvi);
                    return;
                }
                // Every paid item just gains one on its own id. A currency pack does not add its
                // CurrencyAmount to its currency, so OnCurrencyBalanceChanged is never raised, and
                // a lifetime good can pass a balance of one.
                balances[itemId] = GetItemBalance(itemId) + 1;
                string token = "token-" + Guid.NewGuid().ToString("N");
                Debug.Log("[Soomla] purchase paid " + itemId + ", balance " + balances[itemId]);
                StoreEvents.OnMarketPurchase(pvi, token, new Dictionary<string, string>());
                StoreEvents.OnItemPurchased(pvi, token);
                if (pvi is VirtualGood)
                {
                    StoreEvents.OnGoodBalanceChanged((VirtualGood)pvi, balances[itemId], 1);
                }
            });
        }
    }
}

namespace Soomla.Store.Example
{
    public static class ExampleWindow
    {
        public static void OpenWindow()
        {
            Debug.Log("[Soomla] the example window would open");
        }
    }
}
