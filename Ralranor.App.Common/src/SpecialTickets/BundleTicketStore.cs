using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.SpecialTickets {
    /// <summary>
    /// Managing all currently available bundle tickets (normal ("Kurzstrecke") and long-distance ("Langstrecke")).
    /// </summary>
    public class BundleTicketStore : IBundleTicketStore {

        /// <summary>
        /// Carries no data; handlers must reload the bundle tickets themselves.
        /// </summary>
        public event EventHandler BundleTicketsChanged;

        /// <summary>
        /// Notify the presentation layer that the list of bundle tickets changed.
        /// </summary>
        public Task NotifyChangeBundleTicketStoreAsync() {
            // Handlers run synchronously on the caller's thread before the completed task is
            // returned.
            BundleTicketsChanged?.Invoke (this, EventArgs.Empty);

            return Task.CompletedTask;           
        }
    }
}
