namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in-app purchase for which your app will handle its own purchase flows
    /// and potentially custom receipt validation.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the identifier of the item being purchased.
        /// </summary>
        /// <value> A string representing the identifier of the item being purchased. </value>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of an in-app purchase request.
        /// </summary>
        /// <param name="resolution"> The resolution of the in-app purchase request. </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
