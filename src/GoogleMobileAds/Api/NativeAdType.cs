namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the type of native express ad to load.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad with custom template.
        /// </summary>
        CustomTemplate
    }
}
