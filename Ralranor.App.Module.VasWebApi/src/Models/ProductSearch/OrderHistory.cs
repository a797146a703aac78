/*
 * Summarises a past order: its number, sale time, per-sale history entries and a cancellation
 * state that may be null.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class OrderHistory
    {
        public long OrderNumber { get; set; }
        public DateTime TimeOfSale { get; set; }
        public IEnumerable<SaleHistoryEntry> SaleHistory { get; set; }
        public CancellationStateEnum? CancellationState { get; set; }
    }
}
