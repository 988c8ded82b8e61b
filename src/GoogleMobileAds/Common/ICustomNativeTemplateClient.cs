namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// ICustomNativeTemplateClient interface. This is the interface for a client
    /// to interact with the CustomNative adaptor.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Images come back as raw bytes keyed by asset name. GetAvailableAssetNames lists the keys
        /// that are valid.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
