/*
 * Currency values for key-value database entries; Unknown is the default zero.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    public enum DatabaseEntryCurrencies
    {
        Unknown,
        Eur,
        Stripes,
        Stripes_Child,
        Stripes_U21,
        Stripes_Adults
    }
}
