// Plain stand-ins for the Facebook SDK and the analytics and ad services behind the game's calls:
// they print what would be sent, and show no ad.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() => Console.WriteLine("facebook: app activated");
    }
}

public static class AnalyticsEventManager
{
    static readonly Dictionary<string, float> startTimes = new Dictionary<string, float>();

    public static void SendEvent(string name) => Console.WriteLine("analytics: " + name);

    public static void SendEvent(string name, float value) => Console.WriteLine("analytics: " + name + " " + value.ToString(CultureInfo.InvariantCulture));

    public static void StartTimedEvent(string name) => startTimes[name] = Time.time;

    // Sends the game seconds since the event was started.
    public static void EndTimedEvent(string name) => SendEvent(name, Time.time - startTimes[name]);
}

public static class AdsEventManager
{
    public static void TriggerInterstitialShow() => Console.WriteLine("ads: interstitial requested");
}
