/*
 * Shows banner and interstitial ads, and alternates interstitials between Unity Ads and Google
 * Mobile Ads. Start checks the no-ads purchase first, then requests a banner and an interstitial.
 * Both request methods return early once allowAD is false, so DisallowAD stops all later loading.
 * The banner and interstitial are static and reused, and ShowInterstitial flips UnityAD on each
 * call so successive calls switch provider. The AdMob interstitial is reloaded from its closed
 * event, and its open and close events drive interstitialADMobShowing.
 */
using UnityEngine;
using System.Collections;
using System;
public class AdController : MonoBehaviourSingleton<AdController> {

    public static string BannerID = "YOUR_BANNER_AD_UNIT_ID";
    public static string IntersitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public static string IntersitialVideoID = "YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID";
    public bool test = false;

    [HideInInspector]
    public bool allowAD = true;
    /// <summary>
    /// Set by OnInterstatialOpened and cleared by OnInterstatialClosed; InterstitialIsShowing
    /// combines it with Unity Ads' own flag.
    /// </summary>
    bool interstitialADMobShowing=false;

    /// <summary>
    /// Picks the provider for the next ShowInterstitial call and is toggled after every call.
    /// </summary>
    public bool UnityAD = true;

    private static GoogleMobileAds.Api.BannerView banner;
    private static GoogleMobileAds.Api.InterstitialAd interstitial;

    /// <summary>
    /// Holds whether the banner should be visible; HandleBannerOpen hides the banner again when
    /// this is false.
    /// </summary>
    bool bannerVisible = true;

    void Start ()
    {
        // Runs before the requests, so once the no-ads product is bought both requests return
        // immediately.
        if (Purchaser.IsBought(Purchaser.kProductIDNoAD))
        {
            DisallowAD();
        }
        RequestBanner();
        RequestInterstitial();
    }

    public bool InterstitialIsShowing()
    {
        return UnityEngine.Advertisements.Advertisement.isShowing || interstitialADMobShowing;
    }

    public void RequestBanner()
    {
        if (!allowAD) return;
        bannerVisible = true;
        // An existing banner is only shown again, not rebuilt or reloaded.
        if(banner!=null)
        {
            banner.Show();
            return;
        }
        
        banner = new GoogleMobileAds.Api.BannerView(
            BannerID,
            GoogleMobileAds.Api.AdSize.SmartBanner,
            GoogleMobileAds.Api.AdPosition.Bottom);

        GoogleMobileAds.Api.AdRequest request;
        // In test mode the current device is registered as a test device by its unique identifier.
        if(test)
        {
            request = new GoogleMobileAds.Api.AdRequest.Builder()
            .AddTestDevice(SystemInfo.deviceUniqueIdentifier)
            .Build();
        }
        else
        {
            request = new GoogleMobileAds.Api.AdRequest.Builder()
            .Build();
        }
        // Load the banner with the request.
        banner.LoadAd(request);
        // The reuse branch returns earlier, so this handler is attached once for each banner
        // created.
        banner.OnAdOpening +=HandleBannerOpen;
    }

    public void DisallowAD()
    {
        // Stops a pending ShowInterstitialCoroutine that would otherwise keep waiting and then
        // show an ad.
        StopAllCoroutines();
        HideBanner();
        allowAD = false;
        Debug.Log("Ad Controller: Ad Disallowed");
    }

    public void RequestInterstitial()
    {
        if (!allowAD) return;
        // The previous interstitial is destroyed so that only one instance is held at a time.
        if(interstitial!=null)
        {
            interstitial.Destroy();
            interstitial = null;
        }

        interstitial = new GoogleMobileAds.Api.InterstitialAd(IntersitialID);
        GoogleMobileAds.Api.AdRequest request;
        if (test)
        {
            request = new GoogleMobileAds.Api.AdRequest.Builder()
            .AddTestDevice(SystemInfo.deviceUniqueIdentifier)
            .Build();
        }
        else
        {
            request = new GoogleMobileAds.Api.AdRequest.Builder()
            .Build();
        }
        interstitial.LoadAd(request);
        // Handlers are attached to each new instance, because the old instance is destroyed above.
        interstitial.OnAdClosed += OnInterstatialClosed;
        interstitial.OnAdOpening += OnInterstatialOpened;
    }

    public void ShowBanner()
    {
        // Returns when the banner is already visible, so repeated calls do nothing.
        if (!allowAD || bannerVisible) return;
        if (banner == null) RequestBanner();
        banner.Show();
        bannerVisible = true;
    }

    public void HideBanner()
    {
        if (!bannerVisible) return;
        if (banner == null) RequestBanner();
        banner.Hide();
        bannerVisible = false;
    }

    public void ShowInterstitial()
    {
        if (!allowAD) return;
        // The AdMob interstitial is only created when this call will use it, that is when UnityAD
        // is false.
        if (interstitial == null && !UnityAD) RequestInterstitial();
        StartCoroutine("ShowInterstitialCoroutine");
        // StartCoroutine runs the coroutine up to its first yield, so the coroutine reads UnityAD
        // before this toggle. For example, if UnityAD is true, Unity Ads is used now and AdMob on
        // the next call.
        UnityAD = !UnityAD;
    }

    IEnumerator ShowInterstitialCoroutine()
    {
        if (!allowAD) yield return null;
        if (UnityAD)
        {
            // Polls once per frame until Unity Ads reports an ad ready, with no timeout.
            while (!UnityEngine.Advertisements.Advertisement.IsReady())
            {
                yield return null;
            }
            UnityEngine.Advertisements.Advertisement.Show();
            yield return null;
        }
        else
        {
            while (!interstitial.IsLoaded())
            {
                yield return null;
            }
            interstitial.Show();
            yield return null;
        }
    }

    /// <summary>
    /// Closing the AdMob ad starts loading a fresh one for the next AdMob turn.
    /// </summary>
    public void OnInterstatialClosed(object sender, EventArgs a)
    {
        RequestInterstitial();
        interstitialADMobShowing = false;
    }
    public void OnInterstatialOpened(object sender, EventArgs a)
    {
        interstitialADMobShowing = true;
    }

    public void HandleBannerOpen(object sender, EventArgs args)
    {
        // If the banner was meant to be hidden when it opened, it is hidden again.
        if (!bannerVisible)
        {
            banner.Hide();
        }
    }
}
