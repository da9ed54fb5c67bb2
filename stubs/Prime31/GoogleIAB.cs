// Stand-in for Prime31's Google IAB plug-in (Google Play billing): billing is supported, but nobody pays, so every purchase
// answers purchaseFailedEvent, unless a test called GoogleIAB.SetPurchasesSucceedForTests(true). A bought product is owned
// until consumed. Each call prints; the answers arrive on a later frame. Engine.Resetting forgets owned products, the flag and the handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The plug-in's purchase also carries order, token, signature and state fields; this one holds
/// only the product id, which purchaseProduct sets.
/// </summary>
public class GooglePurchase
{
    public string productId;
}

/// <summary>
/// This class is empty here, unlike the plug-in's product details with title, price and
/// description, and queryInventory always answers with an empty list of them.
/// </summary>
public class GoogleSkuInfo { }

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    static GoogleIABManager() => Engine.Resetting += () =>
    {
        billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null;
        purchaseSucceededEvent = null; purchaseFailedEvent = null; consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
    };

    internal static void BillingSupported() => billingSupportedEvent?.Invoke();
    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
    internal static void PurchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
    internal static void PurchaseFailed(string message, int response) => purchaseFailedEvent?.Invoke(message, response);
    internal static void ConsumeSucceeded(GooglePurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
    internal static void ConsumeFailed(string message) => consumePurchaseFailedEvent?.Invoke(message);
}

public static class GoogleIAB
{
    const int UserCanceled = 1;
    static bool purchasesSucceed;
    static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
    static GoogleIAB() => Engine.Resetting += () => { purchasesSucceed = false; owned.Clear(); };

    /// <summary>Test hook (the host never calls it): purchases succeed as if paid.</summary>
    public static void SetPurchasesSucceedForTests(bool succeed) => purchasesSucceed = succeed;

    static void Later(Action answer) => DG.Tweening.DOTweenComponent.Later(answer);

    /// <summary>
    /// The public key is ignored here, though the plug-in uses it to check purchase signatures, and
    /// billing is always reported as supported, so billingNotSupportedEvent is never raised.
    /// </summary>
    public static void init(string publicKey)
    {
        Engine.Print("IAB init");
        Later(GoogleIABManager.BillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        Engine.Print("IAB queryInventory " + string.Join(",", skus));
        var purchases = owned.Values.Where(p => skus.Contains(p.productId)).ToList();
        Later(() => GoogleIABManager.QueryInventorySucceeded(purchases, new List<GoogleSkuInfo>()));
    }

    public static void purchaseProduct(string sku)
    {
        Engine.Print("IAB purchase " + sku);
        if (!purchasesSucceed)
        {
            Later(() => GoogleIABManager.PurchaseFailed("Purchase not paid: " + sku, UserCanceled));
            return;
        }
        var purchase = new GooglePurchase { productId = sku };
        owned[sku] = purchase;
        Later(() => GoogleIABManager.PurchaseSucceeded(purchase));
    }

    public static void consumeProduct(string sku)
    {
        Engine.Print("IAB consume " + sku);
        Consume(sku);
    }

    public static void consumeProducts(string[] skus)
    {
        Engine.Print("IAB consume " + string.Join(",", skus));
        foreach (string sku in skus) Consume(sku);
    }

    static void Consume(string sku)
    {
        if (owned.Remove(sku, out GooglePurchase purchase)) Later(() => GoogleIABManager.ConsumeSucceeded(purchase));
        else Later(() => GoogleIABManager.ConsumeFailed("Item not owned: " + sku));
    }
}
