/*
 * Bounds for an order history query; an unset bound stays DateTime.MinValue.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OrderHistoryParameter
    {
        public DateTime From { get; set; }
        public DateTime Until { get; set; }
    }
}
