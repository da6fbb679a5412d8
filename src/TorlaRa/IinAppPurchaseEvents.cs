/*
 * Declares one callback that receives the SKU string of a successful purchase.
 */
namespace TorlaRa
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string SKU);
    }
}
