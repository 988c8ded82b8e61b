namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible in-app purchase results types.
    /// </summary>
    /// <seealso cref="GoogleMobileAds.Api.ICustomInAppPurchase.RecordResolution(PurchaseResolutionType)"/>
    public enum PurchaseResolutionType
    {
       /// <summary>
       /// This enum value is used to indicate the in-app purchase flow failed.
       /// Banner will be removed and resume activity flow.
       /// </summary>
       Failure = 0,

       /// <summary>
       /// This enum is used to indicate the in-app purchase was successful.
       /// Banner will be removed, and purchased notification will be displayed.
       /// </summary>
       Success = 1,

       /// <summary>
       /// This enum is used to indicate the in-app purchase flow was cancelled.    
       /// After this banner may serve another billing ad or regular ad.
       /// </summary>
       Cancelled = 2,

       /// <summary>
       /// This enum is used to indicate that selected product is not available.
       /// </summary>
       InvalidProduct = 3
    }
}
