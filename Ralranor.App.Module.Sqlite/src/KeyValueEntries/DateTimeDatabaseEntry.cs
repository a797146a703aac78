/*
 * Carries a single DateTime Value; unlike DbKeyValueEntry, it declares no Key.
 */
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Module.Sqlite.KeyValueEntries
{
    public class DateTimeDatabaseEntry : IKeyValueDatabaseEntry
    {
        public DateTime Value {get; set;}
    }
}
