/*
 * Key-value database entry that stores only an external ticket id.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Wallet
{
    public class TicketDownload : IKeyValueDatabaseEntry
    {
        public string ExternalTicketId { get; set; }
    }
}
