/*
 * Collects the fixed identity values for the app: its name, bundle id and version, store page
 * links, ids for analytics and ad services, an image address and two more store links.
 */
using UnityEngine;

public class ProductInfo
{
    private const string CompanyName = "Dralavex";
    public const string ProductName = "Ghost Warrior: Sniper Gorilla Hitman";
    /// <summary>
    /// The rate-us store link below repeats this bundle id, so the two must change together.
    /// </summary>
    public const string BundleId = "com.dralavex.us.elite.commando.special.sniper.mission";
    public const string BundleVersion = "1.0.0";
    public const string BundleVersionCode = "1";

    public const string LinkMoreGames = "https://play.google.com/store/apps/developer?id=DralaVex%20Games&hl=en";
    public const string LinkRateUs = "https://play.google.com/store/apps/details?id=com.dralavex.us.elite.commando.special.sniper.mission";

    /// <summary>
    /// Service ids are grouped by service, and the Android suffix marks ids meant for Android
    /// builds.
    /// </summary>
    public const string GoogleAnalyticsAndroidTrackingId = "YOUR_GOOGLE_ANALYTICS_TRACKING_ID";

    public const string AdmobBannerAdIdAndroid = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdmobInterstitialAdIdAndroid = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    public const string AdcolonyAppId = "";
    public const string AdcolonyWatchVideo = "";
    public const string AdcolonySaveMe = "";
    public const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";

    public const string ProductImageAdress = "https://lh3.googleusercontent.com/HE_OMK4kh7l4XWX-a_Vu8dejSJFh5-f-JwRiDwaINK6xQk8eeV0v3OC9en1CWj06Eg=w300-rw";
    public const string HeyzapAppId = "YOUR_HEYZAP_APP_ID";

    public const string Advert1 = "https://play.google.com/store/apps/details?id=com.dralavex.ModernForceWarShootingAction";
    public const string Advert2 = "https://play.google.com/store/apps/details?id=com.dralavex.elite.frontline.commando.assassin.shooter";
}
