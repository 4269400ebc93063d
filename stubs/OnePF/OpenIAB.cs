// Stand-in for the OnePF OpenIAB billing plugin (a billing service: not rebuilt). It answers as a
// store would for a player who pays nothing: billing is supported, every purchase fails (unpaid),
// and only a test's own call to SimulatePurchase makes one succeed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING }

    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames, availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public class Purchase
    {
        public string Sku;
        public override string ToString() => "Purchase " + Sku;
    }

    public class Inventory
    {
        readonly List<Purchase> purchases;
        public Inventory(IEnumerable<Purchase> purchases) { this.purchases = purchases.ToList(); }
        public Purchase GetPurchase(string sku) => purchases.FirstOrDefault(p => p.Sku == sku);
        public override string ToString() => "Inventory " + string.Join(",", purchases.Select(p => p.Sku));
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public static class OpenIAB
    {
        /// <summary>Bought and not yet consumed.</summary>
        public static readonly List<Purchase> owned = new List<Purchase>();
        static readonly Dictionary<string, string> skus = new Dictionary<string, string>();

        public static void mapSku(string sku, string storeName, string storeSku) => skus[sku] = storeSku;
        public static void init(Options options) => OpenIABEventManager.Raise(OpenIABEventManager.billingSupportedEvent);
        public static void queryInventory(string[] inAppSkus) =>
            OpenIABEventManager.Raise(OpenIABEventManager.queryInventorySucceededEvent, new Inventory(owned.Where(p => inAppSkus.Contains(p.Sku))));
        /// <summary>The player pays nothing here, so the store answers that the purchase failed.</summary>
        public static void purchaseProduct(string sku, string developerPayload) =>
            OpenIABEventManager.Raise(OpenIABEventManager.purchaseFailedEvent, 1, "unpaid: " + sku);
        public static void consumeProduct(Purchase purchase)
        {
            owned.Remove(purchase);
            OpenIABEventManager.Raise(OpenIABEventManager.consumePurchaseSucceededEvent, purchase);
        }

        /// <summary>For a test only: the store confirms a paid purchase of that SKU.</summary>
        public static Purchase SimulatePurchase(string sku)
        {
            var purchase = new Purchase { Sku = sku };
            owned.Add(purchase);
            OpenIABEventManager.Raise(OpenIABEventManager.purchaseSucceededEvent, purchase);
            return purchase;
        }
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;

        internal static void Raise(Action e) => e?.Invoke();
        internal static void Raise<T>(Action<T> e, T a) => e?.Invoke(a);
        internal static void Raise<T, U>(Action<T, U> e, T a, U b) => e?.Invoke(a, b);
    }
}
