/*
 * Names an order by its number and carries a free-text cancellation reason.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Purchase
{
    public class CancelReservationRequest
    {
        public string CancellationReason { get; set; }
        public long OrderNumber { get; set; }
    }
}
