// Stand-in for the Google Mobile Ads plugin's API: requests, banners and interstitials, through the stand-in ad client.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public List<string> Keywords { get; } = new List<string>();
        public List<string> TestDevices { get; }
        public DateTime? Birthday { get; }
        public Gender? Gender { get; }
        public bool? TagForChildDirectedTreatment { get; }
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        AdRequest(List<string> testDevices) { TestDevices = testDevices; }

        public class Builder
        {
            readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() { return new AdRequest(testDevices); }
        }
    }

    /// <summary>
    /// Once loaded, the banner is shown until hidden.
    /// </summary>
    public class BannerView
    {
        readonly AdClient client;

        public event EventHandler<EventArgs> OnAdOpening;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { client = new AdClient("banner " + adUnitId); }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
            Show();
        }

        public void Show() { client.Print("shown"); }

        public void Hide() { client.Print("hidden"); }
    }

    /// <summary>
    /// Show opens the ad, which closes at once.
    /// </summary>
    public class InterstitialAd
    {
        readonly AdClient client;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { client = new AdClient("interstitial " + adUnitId); }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }

        public bool IsLoaded() { return client.loaded; }

        public void Show()
        {
            client.Print("shown");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { client.loaded = false; }
    }
}
