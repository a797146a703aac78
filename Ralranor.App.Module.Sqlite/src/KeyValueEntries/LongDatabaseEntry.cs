/*
 * Carries a single long Value; unlike DbKeyValueEntry, it declares no Key.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Sqlite.KeyValueEntries
{
    public class LongDatabaseEntry : IKeyValueDatabaseEntry
    {
        public long Value {get; set;}
    }
}
