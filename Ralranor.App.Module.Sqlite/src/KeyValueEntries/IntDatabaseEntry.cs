/*
 * Carries a single int Value; unlike DbKeyValueEntry, it declares no Key.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Sqlite.KeyValueEntries
{
    public class IntDatabaseEntry : IKeyValueDatabaseEntry
    {
        public int Value {get; set;}
    }
}
