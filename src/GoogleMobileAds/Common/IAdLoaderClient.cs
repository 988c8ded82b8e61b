namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    /// <summary>
    /// IAdLoaderClient interface. This is the interface for a client
    /// to interact with an adloader.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Results arrive through these events, not from LoadAd. A handler attached after an event
        /// has been raised misses it.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
