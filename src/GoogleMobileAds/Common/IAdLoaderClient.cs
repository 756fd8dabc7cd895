using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-specific bridge behind the ad loader; the shared code sends requests through it and
    /// gets load results back as events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Raised when an ad failed to load into the AdLoader.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad into the AdLoader.
        void LoadAd(AdRequest request);
    }
}
