/*
 * Carries the raw ticketing resources as a byte array behind the ITicketingResources contract.
 */
using Ralranor.App.Module.Ticketing.Contracts.Resources;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    public class TicketingResources : ITicketingResources
    {
        public byte[] Resources { get; set; }
    }
}
