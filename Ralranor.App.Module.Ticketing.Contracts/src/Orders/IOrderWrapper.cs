/*
 * An order together with its PSP URL and data, order number and PayId.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public interface IOrderWrapper
    {
        IOrder Order { get; }

        string UrlToPsp { get; }

        string PspData { get; }

        long OrderNumber { get; }

        string PayId { get; }
    }
}
