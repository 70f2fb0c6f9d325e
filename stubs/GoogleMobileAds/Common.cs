// Stand-in for the Google Mobile Ads plugin's ad client: it builds the native request, then counts as loaded.
using System;
using GoogleMobileAds.iOS;

namespace GoogleMobileAds.Common
{
    internal class AdClient
    {
        readonly string name;
        internal bool loaded;

        internal AdClient(string name) { this.name = name; }

        internal void LoadAd(Api.AdRequest request)
        {
            var native = Externs.Take(Utils.BuildAdRequest(request));
            loaded = true;
            Print("loaded (" + native.requestAgent + ", test devices: " + string.Join(", ", native.testDevices) + ")");
        }

        internal void Print(string what) { Console.WriteLine("AdMob " + name + ": " + what); }
    }
}
