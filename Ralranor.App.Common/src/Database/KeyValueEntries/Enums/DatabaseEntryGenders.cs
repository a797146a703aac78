/*
 * Gender values 0 to 2; Male and Female share their numbers with DatabaseEntryGender.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    public enum DatabaseEntryGenders
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
