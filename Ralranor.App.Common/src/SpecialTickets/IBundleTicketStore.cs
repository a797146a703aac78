/*
 * Pairs an async change-notification method with a BundleTicketsChanged event that subscribers can
 * attach to.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.SpecialTickets
{
    public interface IBundleTicketStore
    {
        Task NotifyChangeBundleTicketStoreAsync();

        event EventHandler BundleTicketsChanged;
    }
}
