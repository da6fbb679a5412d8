/*
 * Holds one plain boolean flag for each kind of native ad.
 */
namespace GoogleMobileAds.iOS
{
    public struct NativeAdTypes
    {
        public bool CustomTemplateAd;
        public bool AppInstallAd;
        public bool ContentAd;
    }
}
