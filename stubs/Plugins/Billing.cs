// Stand-in for the Android and iOS billing plug-ins: the store's products, its events and its
// purchases, with no billing service behind them. The Android store connects, lists the products the
// game adds and answers each purchase with an "on_product_purchased" event: unpaid (no success, no
// purchase in it) unless a test's own code set the store to pay (TestPays, a static that no
// command of the player reaches); then it reports a purchase of the product under a new order id,
// and the product stays owned (a purchase of it is refused) until consumed. Nothing in the game, the
// player or the server sets it to pay. The iOS store answers every purchase unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>An event of the billing plug-in: its name and its data (a BillingResult).</summary>
public class CEvent
{
    public readonly string name;
    public readonly object data;
    public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class BillingResult
{
    public readonly bool isSuccess;
    public readonly GooglePurchaseTemplate purchase;
    public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase) { this.isSuccess = isSuccess; this.purchase = purchase; }
}

/// <summary>A purchase as the store reports it.</summary>
public class GooglePurchaseTemplate
{
    public string orderId, packageName, SKU, developerPayload, signature, token;
    public long time;
}

/// <summary>The plug-in's settings asset; the app's licence key is not here.</summary>
public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
    public string base64EncodedPublicKey = "";
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
    static AndroidInAppPurchaseManager manager;

    /// <summary>The one manager, on an object of its name kept across scene loads.</summary>
    public static AndroidInAppPurchaseManager instance
    {
        get
        {
            if (manager == null)
            {
                GameObject g = new GameObject("AndroidInAppPurchaseManager");
                DontDestroyOnLoad(g);
                manager = g.AddComponent<AndroidInAppPurchaseManager>();
            }
            return manager;
        }
    }

    readonly List<string> products = new List<string>();
    readonly List<string> owned = new List<string>();
    readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();
    bool connected;

    /// <summary>Set only by a test's own code: purchases pay.</summary>
    public static bool TestPays;

    public void addProduct(string sku) { if (!products.Contains(sku)) products.Add(sku); }

    public void addEventListener(string eventName, Action<CEvent> listener)
    {
        if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<CEvent>>();
        listeners[eventName].Add(listener);
    }

    public void removeEventListener(string eventName, Action<CEvent> listener)
    {
        if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(listener);
    }

    void Dispatch(string eventName, BillingResult result)
    {
        if (!listeners.ContainsKey(eventName)) return;
        foreach (Action<CEvent> listener in listeners[eventName].ToArray()) listener(new CEvent(eventName, result));
    }

    public void loadStore(string publicKey)
    {
        connected = true;
        Dispatch("on_billing_setup_finished", new BillingResult(true, null));
    }

    public void retrieveProducDetails()
    {
        Dispatch("on_retrieve_produc_finished", new BillingResult(connected, null));
    }

    public void purchase(string sku)
    {
        GooglePurchaseTemplate bought = null;
        if (TestPays && connected && products.Contains(sku) && !owned.Contains(sku))
        {
            bought = new GooglePurchaseTemplate
            {
                orderId = "GPA." + Guid.NewGuid().ToString("N"), packageName = "", SKU = sku, developerPayload = "",
                signature = "", token = Guid.NewGuid().ToString("N"), time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            };
            owned.Add(sku);
        }
        Debug.Log("billing: " + sku + (bought == null ? " not paid" : " paid, order " + bought.orderId));
        Dispatch("on_product_purchased", new BillingResult(bought != null, bought));
    }

    public void consume(string sku)
    {
        bool had = owned.Remove(sku);
        Dispatch("on_product_consumed", new BillingResult(had, null));
    }
}

public class IOSStoreKitResponse
{
    public string productIdentifier;
    public string receipt;
}

public class IOSInAppPurchaseManager
{
    public static readonly IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();

    /// <summary>The store answers unpaid: the purchase fails, and the game listens to none of its events.</summary>
    public void buyProduct(string productId) { Debug.Log("App Store: " + productId + " not paid"); }
}

public static class IOSNative
{
    public static void showMessage(string title, string message) { Debug.Log("message: " + title + ": " + message); }
}
