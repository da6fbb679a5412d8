using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Assets are addressed by name. GetAvailableAssetNames lists the keys for GetText,
    /// GetImageByteArray and PerformClick.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Gets the template ID.
        string GetTemplateId();

        // Gets image with key as byte array from UnifiedNativeAd.
        byte[] GetImageByteArray(string key);

        // Gets the list of available assets
        List<string> GetAvailableAssetNames();

        // Gets text with key from UnifiedNativeAd.
        string GetText(string key);

        // Performs a click.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
