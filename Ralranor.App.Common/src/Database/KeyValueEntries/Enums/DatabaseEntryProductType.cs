/*
 * Product kinds for database entries; Unknown sits apart at 99 rather than following on.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    public enum DatabaseEntryProductType
    {
        Flat = 0,
        Relation = 1,
        Unknown = 99
    }
}
