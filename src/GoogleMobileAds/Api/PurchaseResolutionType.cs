namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the resolution options for an in-app purchase request when provided in advanced
    /// mode.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Used to denote a failure resolution of an in-app purchase request.
        /// </summary>
        Failure,

        /// <summary>
        /// Used to denote the success of an in-app purchase request.
        /// </summary>
        Success,

        /// <summary>
        /// Used to denote the cancellation of an in-app purchase request.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Used to denote that the product identifier is invalid for an in-app purchase request.
        /// </summary>
        InvalidProduct,
    }
}
