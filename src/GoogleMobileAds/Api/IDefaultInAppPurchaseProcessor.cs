namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface implemented by any object that wishes to handle an <c>IInAppPurchaseResult</c>
    /// through the default purchase flow using Google Play or Apple in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a completed in-app purchase.
        /// </summary>
        /// <param name="result"> The completed purchase to be processed. </param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if a product id is valid to be purchased.
        /// </summary>
        /// <param name="sku"> The identifier of the item to be purchased. </param>
        /// <returns><c>true</c> if the product id is valid.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the public key used for Android purchases.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
