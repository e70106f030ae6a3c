// Stand-ins for the ad networks (Unity Ads, AppLovin, Google Mobile Ads, AdBuddiz) and the banner
// of AutoLoadNext: they print what was shown, hidden, cached or loaded. An interstitial is ready
// only after one was loaded or cached.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() { return false; }
        public static void Show() { Console.WriteLine("Ad: Unity Ads shown"); }
    }
}

public static class AppLovin
{
    public static bool HasPreloadedInterstitial() { return false; }
    public static void ShowInterstitial() { Console.WriteLine("Ad: AppLovin interstitial shown"); }
}

public static class GoogleMobileAd
{
    public static bool IsInterstitialReady { get; private set; }

    public static void LoadInterstitialAd()
    {
        IsInterstitialReady = true;
        Console.WriteLine("Ad: Google interstitial loaded");
    }

    public static void ShowInterstitialAd()
    {
        IsInterstitialReady = false;
        Console.WriteLine("Ad: Google interstitial shown");
    }
}

public static class AdBuddizBinding
{
    public static void ShowAd() { Console.WriteLine("Ad: AdBuddiz shown"); }
    public static void CacheAds() { Console.WriteLine("Ad: AdBuddiz cached"); }
}

public static class AutoLoadNext
{
    public static void hideBanner() { Console.WriteLine("Ad: banner hidden"); }
}
