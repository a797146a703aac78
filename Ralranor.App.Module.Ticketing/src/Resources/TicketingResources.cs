/*
 * Wraps resource content as a single byte array for the ticketing contract.
 */
using Ralranor.App.Module.Ticketing.Contracts.Resources;

namespace Ralranor.App.Module.Ticketing.Resources
{
    public class TicketingResources : ITicketingResources
    {
        public byte[] Resources { get; set; }
    }
}
