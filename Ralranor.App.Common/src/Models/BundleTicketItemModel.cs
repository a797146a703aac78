/*
 * Pairs a bundle ticket with an EntitlementContainer built from that ticket's wallet item, so a
 * view can bind both the ticket and its row of entitlement images.
 */
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.BaseClasses;

namespace Ralranor.App.Common.Models
{
    public class BundleTicketItemModel : MonitoredObject
    {
        public BundleTicketItemModel(EntitlementContainerConfig config, TicketItemModel bundleTicket)
        {
            // TicketItem must be assigned first because the next statement reads MaxEntitlements
            // and Entitlement through it; a null bundleTicket throws there.
            TicketItem = bundleTicket;
            EntitlementContainer = new EntitlementContainer(config,
                TicketItem.WalletItem.MaxEntitlements, TicketItem.WalletItem.Entitlement);
        }

        public TicketItemModel TicketItem { get; }
        public EntitlementContainer EntitlementContainer { get; }
    }
}
