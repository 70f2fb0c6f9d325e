// Stand-in for Unity Ads: always ready; Show prints that an ad was shown, and it ends at once.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isShowing { get { return false; } }

        public static bool IsReady() { return true; }

        public static void Show() { Console.WriteLine("Unity Ads: interstitial shown"); }
    }
}
