namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface is used to define a custom in app purchase. Mediators
    /// will need to implement this interface if they want to provide a concrete
    /// InApp purchase implementation. 
    /// Google Mobile Ads SDK has no opinion how purchase should be made, 
    /// as list of developers products and backends vary greatly.
    /// All necessary information about user action required to trigger a purchase 
    /// is available to the listener.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// This method is used to determine the product information associated
        /// with the Custom InApp Purchase ad.
        /// </summary>
        /// <value>The name of the product that was clicked</value>
        string ProductId
        {
            // Only a getter is declared, so callers read ProductId but cannot assign it. It names
            // the clicked product whose outcome RecordResolution later reports.
            get;
        }

        /// <summary>
        /// Indicates the final result of purchase. 
        /// This enables mediation adapter to control metadata and provide more mediation options.
        /// </summary>
        /// <param name="resolution">Purchase resolution result.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
