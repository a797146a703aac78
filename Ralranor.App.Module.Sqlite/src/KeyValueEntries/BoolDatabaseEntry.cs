/*
 * Carries a single bool Value; unlike DbKeyValueEntry, it declares no Key.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Sqlite.KeyValueEntries
{
    public class BoolDatabaseEntry : IKeyValueDatabaseEntry
    {
        public bool Value {get; set;}
    }
}
