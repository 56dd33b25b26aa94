// Stand-ins for the outside services the scripts call: analytics (GA), install tracking
// (Tapstream), the content and ad-placement service (Upsight), the app store's billing and the
// ad network. None of them reaches a service: they log what they are asked. Billing answers unpaid
// and lists no prices until a test's own call says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName) => Debug.Log("GA design event: " + eventName);
        }
    }
}

public class Tapstream
{
    public class Config { }

    public static void Create(string accountName, string developerSecret, Config config) =>
        Debug.Log("Tapstream: tracking for " + accountName);
}

public static class Upsight
{
    public static void init(string appToken, string appSecret, object pushCallback) => Debug.Log("Upsight: init");
    public static void requestAppOpen() => Debug.Log("Upsight: app open");

    public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate, object dimensions) =>
        Debug.Log("Upsight: content request " + placement);
}

/// <summary>The app store's billing: unpaid, no prices and nothing owned unless a test sets them.</summary>
public static class StoreBilling
{
    public static bool Pays;
    public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
    public static readonly HashSet<string> Owned = new HashSet<string>();

    public static void Purchase(string productId, Action<bool> done)
    {
        Debug.Log("Billing: " + productId + (Pays ? " paid" : " not paid"));
        done(Pays);
    }

    internal static void Reset()
    {
        Pays = false;
        Prices.Clear();
        Owned.Clear();
    }
}

/// <summary>The ad network: shows nothing, remembers the banner and counts interstitials.</summary>
public static class AdNetwork
{
    public static bool BannerShown;
    public static int InterstitialsShown;

    public static void ShowBanner() { BannerShown = true; Debug.Log("Ads: banner shown"); }
    public static void HideBanner() { BannerShown = false; Debug.Log("Ads: banner hidden"); }
    public static void ShowInterstitial() { InterstitialsShown++; Debug.Log("Ads: interstitial shown"); }

    internal static void Reset()
    {
        BannerShown = false;
        InterstitialsShown = 0;
    }
}
