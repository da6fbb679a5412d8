namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a completed in-app purchase which can be completed or closed.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the identifier of the completed in-app purchase.
        /// </summary>
        /// <value> The identifier of the completed in-app purchase. </value>
        string ProductId { get; }

        /// <summary>
        /// Completes an in-app purchase.
        /// </summary>
        void FinishPurchase();
    }
}
