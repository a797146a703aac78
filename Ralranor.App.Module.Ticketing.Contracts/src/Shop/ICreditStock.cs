/*
 * A credit stock: its currency and an integer value, both settable.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Shop
{
    public interface ICreditStock
    {
        Currencies Currency { get; set; }
        int CreditStockValue { get; set; }
    }
}
