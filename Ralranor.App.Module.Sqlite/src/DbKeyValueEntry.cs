/*
 * Pairs a string Value with a string Key used as the SQLite primary key.
 */
using SQLite;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Sqlite
{
    public class DbKeyValueEntry : IKeyValueDatabaseEntry
    {
        [PrimaryKey]
        public string Key {get; set;}
        public string Value {get; set;}
    }
}
