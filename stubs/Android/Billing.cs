// Stand-in for the Android plug-in's Google Play billing: setup, product details (no localized
// price: the game keeps its own), an inventory of what was bought, consume and purchase. It
// answers unpaid: every purchase fails unless a test's own call sets payForPurchases. What a
// person would see (the purchase sheet, a declined payment) goes to the engine's output.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingResult
{
    public bool isSuccess { get; private set; }
    public GooglePurchaseTemplate purchase { get; private set; }
    public BillingResult(bool success, GooglePurchaseTemplate purchase = null) { isSuccess = success; this.purchase = purchase; }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
    public string SKU;
    public string price;
}

public class AndroidInventory
{
    internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
    internal readonly HashSet<string> purchased = new HashSet<string>();
    public bool IsProductPurchased(string SKU) { return purchased.Contains(SKU); }
    public GoogleProductTemplate GetProductDetails(string SKU) { return products.TryGetValue(SKU, out GoogleProductTemplate p) ? p : null; }
}

public class AndroidInAppPurchaseManager
{
    static AndroidInAppPurchaseManager current;
    public static AndroidInAppPurchaseManager instance { get { return current ?? (current = new AndroidInAppPurchaseManager()); } }

    /// <summary>What the store holds for this account; it outlives a restart of the game.</summary>
    static readonly AndroidInventory storeInventory = new AndroidInventory();
    /// <summary>Only a test's own call sets this: the store then takes payment.</summary>
    public static bool payForPurchases;
    /// <summary>A test's own call: a store account that has bought nothing.</summary>
    public static void ClearStoreAccount() { storeInventory.purchased.Clear(); }

    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;

    static AndroidInAppPurchaseManager()
    {
        Engine.Quitting += () => { current = null; ActionBillingSetupFinished = ActionRetrieveProducsFinished = ActionProductPurchased = ActionProductConsumed = null; };
    }

    readonly List<string> skus = new List<string>();
    bool connected;
    public AndroidInventory inventory { get; private set; } = new AndroidInventory();

    public void addProduct(string SKU) { skus.Add(SKU); }
    public void loadStore(string base64EncodedPublicKey)
    {
        connected = true;
        ActionBillingSetupFinished?.Invoke(new BillingResult(true));
    }
    public void retrieveProducDetails()
    {
        inventory = new AndroidInventory();
        foreach (string sku in skus) inventory.products[sku] = new GoogleProductTemplate { SKU = sku };
        foreach (string sku in storeInventory.purchased) inventory.purchased.Add(sku);
        ActionRetrieveProducsFinished?.Invoke(new BillingResult(connected));
    }
    public void purchase(string SKU)
    {
        Engine.Report("store: purchase " + SKU);
        if (!payForPurchases)
        {
            Engine.Report("store: payment declined");
            ActionProductPurchased?.Invoke(new BillingResult(false));
            return;
        }
        storeInventory.purchased.Add(SKU);
        inventory.purchased.Add(SKU);
        ActionProductPurchased?.Invoke(new BillingResult(true, new GooglePurchaseTemplate { SKU = SKU }));
    }
    public void consume(string SKU)
    {
        bool owned = storeInventory.purchased.Remove(SKU);
        inventory.purchased.Remove(SKU);
        ActionProductConsumed?.Invoke(new BillingResult(owned, new GooglePurchaseTemplate { SKU = SKU }));
    }
}
