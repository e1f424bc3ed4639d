// Stand-in of the Unity Ads service (not rebuilt): initialising is remembered, a video is printed.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine($"Unity Ads: initialised with game id {gameId}, test mode {testMode}");
        }

        public static void Show() => Console.WriteLine("Unity Ads: video shown");
    }
}
