/*
 * Gender values with explicit numbers for database entries; NotProvided is zero.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    public enum DatabaseEntryGender
    {
        NotProvided = 0,
        Male = 1,
        Female = 2,
        Divers = 3
    }
}
