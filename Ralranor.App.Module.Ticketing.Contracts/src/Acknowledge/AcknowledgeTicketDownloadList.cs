/*
 * Wraps the list of ticket download entries to acknowledge; the list stays null unless assigned.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Acknowledge
{
    public class AcknowledgeTicketDownloadList
    {
        public List<AcknowledgeTicketDownloadModel> TicketList { get; set; }
    }
}
