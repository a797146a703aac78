/*
 * Payment result carrying the PSP URL and data, PayId and order number.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface IThreeDSPayResult
    {
        string UrlToPsp { get; }

        string PspData { get; }

        string PayId { get; }

        long OrderNumber { get; }
    }
}
