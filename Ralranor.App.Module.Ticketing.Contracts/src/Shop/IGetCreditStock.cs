/*
 * Request for a credit stock, naming the currency to read.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Shop
{
    public interface IGetCreditStock
    {
        Currencies Currency { get; set; }
    }
}
