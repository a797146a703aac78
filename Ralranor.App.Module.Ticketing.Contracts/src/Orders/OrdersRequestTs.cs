/*
 * Lists order numbers and an optional OrderState; both stay null unless assigned.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OrdersRequestTs
    {
        public List<long> OrderNumbers { get; set; }
        public OrderStates? OrderState { get; set; }
    }
}
