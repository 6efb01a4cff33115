// Stand-ins for the Android plug-in's global classes: singletons, analytics, AdMob, billing, dialogs,
// sharing and Google Play sign-in. Each prints one line of what it was asked and records it.
// Billing connects and lists the added products (no prices unless a test sets them); every purchase
// answers unpaid and nothing is owned: only a test's own call may mark a product paid.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

public class SA_Singleton<T> : EventDispatcher where T : SA_Singleton<T>, new()
{
    static T current;
    public static T instance { get { return current ?? (current = new T()); } }
    internal static void Reset() { current = null; }
}

/// <summary>Puts every plug-in stand-in back to a new session's state.</summary>
public static class PluginStandIns
{
    public static void Reset()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Reset();
        SA_Singleton<AndroidAdMobController>.Reset();
        SA_Singleton<AndroidInAppPurchaseManager>.Reset();
        ChartboostSDK.Chartboost.Reset();
        GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
        GooglePlayManager.instance.Unlocked.Clear();
        GooglePlayManager.instance.Revealed.Clear();
        AndroidMessage.Shown.Clear();
        AndroidRateUsPopUp.Shown.Clear();
        AndroidSocialGate.Shared.Clear();
    }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public readonly List<string> Views = new List<string>();
    public readonly List<string> Events = new List<string>();

    public void StartTracking() { Console.WriteLine("[Analytics] StartTracking"); }
    public void SetTrackerID(string id) { Console.WriteLine("[Analytics] SetTrackerID " + id); }
    public void SendView(string view)
    {
        Views.Add(view);
        Console.WriteLine("[Analytics] view " + view);
    }
    public void SendEvent(string category, string action, string label)
    {
        string e = category + " / " + action + " / " + label;
        Events.Add(e);
        Console.WriteLine("[Analytics] event " + e);
    }
}

/// <summary>An interstitial asked for is shown and closed at once, unless a test made loading fail.</summary>
public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    bool loadingFails;
    string unitId = "";
    public int Shown;

    public void SetLoadingFails(bool fails) { loadingFails = fails; }
    public void Init(string adUnitId) { Console.WriteLine("[AdMob] Init"); }
    public void SetInterstisialsUnitID(string id) { unitId = id; }
    public void StartInterstitialAd()
    {
        if (loadingFails)
        {
            Console.WriteLine("[AdMob] interstitial " + unitId + ": failed to load");
            dispatch("on_interstitial_ad_failed_loading");
            return;
        }
        Shown++;
        Console.WriteLine("[AdMob] interstitial " + unitId + ": shown and closed");
        dispatch("on_interstitial_ad_closed");
    }
}

public class GoogleProductTemplate
{
    public string SKU;
    public string title;
    public string price = "";
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public bool isSuccess;
    public int response;
    public string message = "";
    public GooglePurchaseTemplate purchase;
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    internal readonly HashSet<string> paid = new HashSet<string>();
    public bool IsProductPurchased(string sku) { return paid.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    const int ResultOk = 0, ResultUnpaid = 6;
    readonly List<string> added = new List<string>();
    readonly Dictionary<string, string> prices = new Dictionary<string, string>();
    public AndroidInventory inventory = new AndroidInventory();

    /// <summary>For tests only: the store answers this product as paid.</summary>
    public void MarkPaid(string sku) { inventory.paid.Add(sku); }
    /// <summary>For tests only: the price the store lists for a product.</summary>
    public void SetPrice(string sku, string price) { prices[sku] = price; }

    public void addProduct(string sku) { added.Add(sku); }

    public void loadStore()
    {
        Console.WriteLine("[Billing] store connected");
        dispatch("on_billing_setup_finished", new BillingResult { isSuccess = true, response = ResultOk, message = "connected" });
    }

    public void retrieveProducDetails()
    {
        inventory.products.Clear();
        foreach (string sku in added)
            inventory.products.Add(new GoogleProductTemplate { SKU = sku, title = sku, price = prices.TryGetValue(sku, out string p) ? p : "" });
        Console.WriteLine("[Billing] " + added.Count + " products listed");
        dispatch("on_retrieve_produc_finished", new BillingResult { isSuccess = true, response = ResultOk, message = "listed" });
    }

    /// <summary>
    /// Answers at once with a dispatched result and shows no purchase dialog, whereas a real Google
    /// Play purchase waits on the user; here the outcome depends only on MarkPaid.
    /// </summary>
    public void purchase(string sku)
    {
        bool paid = inventory.IsProductPurchased(sku);
        Console.WriteLine("[Billing] purchase " + sku + ": " + (paid ? "paid" : "unpaid"));
        dispatch("on_product_purchased", paid
            ? new BillingResult { isSuccess = true, response = ResultOk, message = "paid", purchase = new GooglePurchaseTemplate { SKU = sku } }
            : new BillingResult { isSuccess = false, response = ResultUnpaid, message = "unpaid" });
    }
}

public class AndroidMessage
{
    public static readonly List<string> Shown = new List<string>();
    public static AndroidMessage Create(string title, string message)
    {
        Shown.Add(title + ": " + message);
        Console.WriteLine("[Message] " + title + ": " + message);
        return new AndroidMessage();
    }
}

public class AndroidRateUsPopUp
{
    public static readonly List<string> Shown = new List<string>();
    public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
    {
        Shown.Add(title);
        Console.WriteLine("[RateUs] " + title + " (" + yes + " / " + later + " / " + no + ") " + url);
        return new AndroidRateUsPopUp();
    }
}

public static class AndroidSocialGate
{
    public static readonly List<string> Shared = new List<string>();
    public static void StartShareIntent(string caption, string message, Texture2D texture) { StartShareIntent(caption, message, texture, ""); }
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        Shared.Add(caption);
        Console.WriteLine("[Share] " + caption + " | " + message.Replace("\n", " "));
    }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection
{
    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
    public static readonly GooglePlayConnection instance = new GooglePlayConnection();
    /// <summary>
    /// Connects at once and always succeeds, with no sign-in prompt and no connecting state in
    /// between, unlike a real Google Play sign-in, which is asynchronous and can fail.
    /// </summary>
    public void connect()
    {
        state = GPConnectionState.STATE_CONNECTED;
        Console.WriteLine("[GooglePlay] connected");
    }
}

public class GooglePlayManager
{
    public static readonly GooglePlayManager instance = new GooglePlayManager();
    public readonly List<string> Unlocked = new List<string>();
    public readonly List<string> Revealed = new List<string>();

    public void LoadAchievements() { Console.WriteLine("[GooglePlay] achievements loaded"); }
    public void ShowAchievementsUI() { Console.WriteLine("[GooglePlay] achievements shown"); }
    public void UnlockAchievementById(string id)
    {
        Unlocked.Add(id);
        Console.WriteLine("[GooglePlay] unlock " + id);
    }
    public void RevealAchievementById(string id)
    {
        Revealed.Add(id);
        Console.WriteLine("[GooglePlay] reveal " + id);
    }
}
