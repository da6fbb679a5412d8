namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the types of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom template ad type.
        /// </summary>
        CustomTemplate,
    }
}
