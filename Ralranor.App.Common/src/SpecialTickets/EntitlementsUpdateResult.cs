using System;

namespace Ralranor.App.Common.SpecialTickets {
    /// <summary>
    /// Result when an update of the entitlements was requested via UpdateEntitlements()
    /// </summary>
    public class EntitlementsUpdateResult {
        /// <summary>
        /// <c>true</c> when Ok.
        /// </summary>
        public bool Successfull { get; set; }
        /// <summary>
        /// When set, inform UI to show an alert that this ticket was added automatically.
        /// </summary>
        /// <value>TicketId</value>
        public String TicketIdToJumpTo { get; set; }
        /// <summary>
        /// When not <c>null</c>, inform UI to show an alert that an error occurred during reading entitlements, pass the retrieved error.
        /// </summary>
        public EntitlementsUpdateError Error { get; set; }
    }
}
