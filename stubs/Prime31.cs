// Stand-ins of the Prime31 plugins for Google Play billing and AdMob (services, not rebuilt).
// Billing answers unpaid: a purchase fails and the inventory holds no purchase, unless a test's own
// call to markBoughtForTest has marked the product. An interstitial is ready once requested, and
// displaying it prints it and uses it up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;

        public override string ToString() => productId;
    }

    public class GoogleSkuInfo
    {
        public string productId;

        public override string ToString() => productId;
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable CS0414 // billing here always answers the query
        public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0414

        internal static void Purchased(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
        internal static void PurchaseFailed(string error, int code) => purchaseFailedEvent?.Invoke(error, code);
        internal static void Inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);

        internal static void Reset()
        {
            purchaseSucceededEvent = null;
            purchaseFailedEvent = null;
            queryInventorySucceededEvent = null;
            queryInventoryFailedEvent = null;
        }
    }

    public static class GoogleIAB
    {
        internal static readonly HashSet<string> bought = new HashSet<string>();

        public static void init(string publicKey) => Console.WriteLine("billing: started");

        // For a test's own call only: no start, command or setting marks a product.
        public static void markBoughtForTest(string sku) => bought.Add(sku);

        public static void queryInventory(string[] skus) => GoogleIABManager.Inventory(
            skus.Where(bought.Contains).Select(sku => new GooglePurchase { productId = sku }).ToList(),
            skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList());

        public static void purchaseProduct(string sku)
        {
            if (bought.Contains(sku))
            {
                GoogleIABManager.Purchased(new GooglePurchase { productId = sku });
            }
            else
            {
                GoogleIABManager.PurchaseFailed("billing: " + sku + " not paid", 1);
            }
        }
    }

    public static class AdMobAndroid
    {
        internal static bool ready;

        public static void requestInterstital(string adUnitId) => ready = true;
        public static bool isInterstitalReady() => ready;

        public static void displayInterstital()
        {
            if (ready)
            {
                Console.WriteLine("AdMob: interstitial shown");
                ready = false;
            }
        }
    }

    public static class Utils
    {
        public static void logObject(object obj) =>
            Console.WriteLine(obj is IEnumerable items ? "[" + string.Join(", ", items.Cast<object>()) + "]" : obj);
    }
}
