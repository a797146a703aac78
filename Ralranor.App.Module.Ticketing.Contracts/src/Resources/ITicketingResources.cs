/*
 * Ticketing resources held as one settable byte array.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Resources
{
    public interface ITicketingResources
    {
        byte[] Resources { get; set; }
    }
}
