/*
 * Date range whose From is a plain DateTime, while To is nullable and may be omitted.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OrderParameter
    {
        public DateTime From { get; set; }
        public DateTime? To { get; set; }
    }
}
