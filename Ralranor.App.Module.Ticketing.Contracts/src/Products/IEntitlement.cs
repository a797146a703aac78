/*
 * A ticket entitlement: its id, barcode bytes, string metadata and a ticket status that can be
 * updated.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Orders;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface IEntitlement
    {
        string Id { get; }

        byte[] Barcode { get; }

        IDictionary<string, string> MetaData { get; }

        TicketStatus TicketStatus { get; set; }
    }
}
