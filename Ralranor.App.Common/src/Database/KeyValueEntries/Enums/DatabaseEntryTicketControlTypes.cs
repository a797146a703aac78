/*
 * Ticket control kinds, numbered from one, so a zero value matches no member.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    public enum DatabaseEntryTicketControlTypes
    {
        Name = 1,
        Identification = 2
    }
}
