namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface implemented by any object that wishes to handle an <c>ICustomInAppPurchase</c> to
    /// provide their own custom purchase flows and potential receipt validation.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in-app purchase provided.
        /// </summary>
        /// <param name="purchase"> The purchase request to be processed. </param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
