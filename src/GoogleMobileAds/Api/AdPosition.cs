namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies where to position a <see cref="BannerView"/> or
    /// <see cref="NativeExpressAdView"/> within the device screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the ad at the top of the screen horizontally centered.
        /// </summary>
        Top,

        /// <summary>
        /// Positions the ad at the bottom of the screen horizontally centered.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions the ad at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions the ad at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions the ad at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions the ad at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Centers the ad (both vertically and horizontally) on the screen.
        /// </summary>
        Center
    }
}
