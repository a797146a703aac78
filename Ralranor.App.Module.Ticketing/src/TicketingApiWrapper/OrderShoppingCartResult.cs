/*
 * Outcome of ordering a cart: a Success flag, an OrderWrapper as Content, and separate common and
 * ordering-specific error slots, which this type does not tie together.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;

namespace TicketingApiWrapper
{
    public class OrderShoppingCartResult
    {
        public bool Success { get; set; }
        public OrderWrapper Content { get; set; }
        public CommonError CommonError { get; set; }
        public OrderingError SpecificError { get; set; }
    }
}
