// Stand-in for the Google Mobile Ads types that src/GoogleMobileAds/Common names. Nothing implements
// those internal interfaces and no job calls them, so the types have no members.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
