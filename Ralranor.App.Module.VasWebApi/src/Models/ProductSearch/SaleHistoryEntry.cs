/*
 * History view of one sale and its entitlements. SaleHistoryEntry holds sale-level data and a list
 * of EntitlementHistoryEntry items. Each item pairs a ticket id with its already typed
 * CommonLayoutData and a status.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class SaleHistoryEntry
    {
        public string SaleId { get; set; }
        public string IdentExternal { get; set; }
        /// <summary>
        /// Unlike Sale.TotalAmount, this price is non-nullable, so a missing value reads 0.
        /// </summary>
        public decimal Price { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public DateTime? TariffVersion { get; set; }
        public IEnumerable<EntitlementHistoryEntry> EntitlementHistory { get; set; }
        public bool IsRefunded { get; set; }
        public int EntitlementQuantity { get; set; }
    }

    public class EntitlementHistoryEntry
    {
        public string TicketId { get; set; }
        public CommonLayoutData LayoutData { get; set; }
        public TicketStatus TicketStatus { get; set; }
    }
}
