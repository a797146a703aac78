/*
 * Settable request to confirm a reservation: order number, billing address id, authentication,
 * shopping cart and online ticket request.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public interface IConfirmReservationRequest
    {
        long OrderNumber { get; set; }

        string BillingAddressId { get; set; }

        IAuthentication Auth { get; set; }

        IShoppingCart ShoppingCart { get; set; }

        OnlineTicketRequest OnlineTicket { get; set; }
    }
}
