/*
 * Exercises KeyValueDatabase against a real SQLite file in a fresh temp folder per test instance.
 * Tests open it through Open and read or plant rows directly with a separate SQLite-net
 * connection. Values are stored as JSON text in DbKeyValueEntry rows keyed by name. The tests
 * cover round trips across reopening, lists, overwriting, unreadable or missing rows, and whether
 * type names are written. Dispose removes the folder after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using SQLite;
using Xunit;

namespace Ralranor.Tests.Sqlite
{
    /// <summary>
    /// The tests that open the app's databases run alone, and leave them open: SQLite-net closes a
    /// connection (SqliteDatabase.Dispose even every one in the process) under the feet of an app's
    /// background work that still uses it, which crashes the process.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class SqliteCollection
    {
        /// <summary>
        /// The name that CiboTests and the SQLite tests reference to join this non-parallel
        /// collection.
        /// </summary>
        public const string Name = "Sqlite";
    }

    [Collection(SqliteCollection.Name)]
    public class KeyValueDatabaseTests : IDisposable
    {
        /// <summary>
        /// Written with the database's default JSON settings, which the last test shows embed a
        /// $type name.
        /// </summary>
        public class Ticket : IKeyValueDatabaseEntry
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// The same shape, but marked to skip those settings, so its JSON carries no $type.
        /// </summary>
        [IgnoreJsonSettings]
        public class PlainTicket : IKeyValueDatabaseEntry
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// xUnit creates one instance per test, and the GUID makes each folder unique, so tests
        /// never share a file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-kv-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The folder is fixed per instance and the file name is the database's own constant, so
        /// every Open returns to the same file.
        /// </summary>
        private string DbPath => Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName);

        private KeyValueDatabase Open()
        {
            Directory.CreateDirectory(_folder);
            // Opens the database with no extra JSON converters.
            return new KeyValueDatabase(new NullAppLog(), DbPath, new List<JsonConverter>());
        }

        /// <summary>
        /// Reads a row's stored text directly, without the database's deserialization; it answers
        /// null when the key has no row.
        /// </summary>
        private string RawValue(string key)
        {
            using (var connection = new SQLiteConnection(DbPath))
                return connection.Table<DbKeyValueEntry>().FirstOrDefault(e => e.Key == key)?.Value;
        }

        /// <summary>
        /// Plants text that the database did not write, such as invalid JSON.
        /// </summary>
        private void WriteRaw(string key, string value)
        {
            using (var connection = new SQLiteConnection(DbPath))
                connection.InsertOrReplace(new DbKeyValueEntry { Key = key, Value = value });
        }

        public void Dispose()
        {
            // Guarded because a test that never called Open leaves no folder behind.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public async Task TypedEntriesSurviveReopeningTheFile()
        {
            // Milliseconds are included, so the round trip has to keep sub-second precision.
            var when = new DateTime(2024, 2, 29, 13, 45, 10, 123);
            var db = Open();
            // The value is beyond Int32's range, so the round trip shows it is stored as a 64-bit
            // number.
            Assert.True(await db.SetValueAsync("big", new LongDatabaseEntry { Value = 5_000_000_000L }));
            Assert.True(db.SetValue("when", new DateTimeDatabaseEntry { Value = when }));
            Assert.True(db.SetValue("flag", new BoolDatabaseEntry { Value = true }));
            // The file is closed before it is opened again by a second instance.
            await db.CloseDatabase();

            var reopened = Open();
            Assert.Equal(5_000_000_000L, (await reopened.GetValueAsync<LongDatabaseEntry>("big")).Value);
            Assert.Equal(when, reopened.GetValue<DateTimeDatabaseEntry>("when").Value);
            Assert.True(reopened.GetValue<BoolDatabaseEntry>("flag").Value);
        }

        [Fact]
        public async Task ListsKeepOrderAndAKeyWrittenAgainIsOverwritten()
        {
            var db = Open();
            await db.SetValuesAsync("recent", new[] { "a", "b", "c" }.Select(n => new Ticket { Name = n }));
            Assert.Equal(new[] { "a", "b", "c" }, (await db.GetValuesAsync<Ticket>("recent")).Select(t => t.Name));
            // GetValue on a key that holds a list answers its first element.
            Assert.Equal("a", db.GetValue<Ticket>("recent").Name);

            // A single value written to the list's key replaces the whole list, which then reads
            // back as one element.
            db.SetValue("recent", new Ticket { Name = "z" });
            Assert.Equal(new[] { "z" }, db.GetValues<Ticket>("recent").Select(t => t.Name));
        }

        [Fact]
        public async Task MissingKeyUnreadableRowAndNullValueGiveNothing()
        {
            var db = Open();
            Assert.Null(db.GetValue<Ticket>("absent"));
            Assert.Null(await db.GetValuesAsync<Ticket>("absent"));

            // With invalid JSON under the key, both reads answer null rather than throwing.
            WriteRaw("broken", "{not json");
            Assert.Null(await db.GetValueAsync<Ticket>("broken"));
            Assert.Null(db.GetValues<Ticket>("broken"));

            // Setting null reports false and writes no row.
            Assert.False(await db.SetValueAsync<Ticket>("nothing", null));
            Assert.Null(RawValue("nothing"));
        }

        [Fact]
        public void IgnoreJsonSettingsLeavesTypeNamesOut()
        {
            var db = Open();
            db.SetValue("typed", new Ticket { Name = "t" });
            db.SetValue("plain", new PlainTicket { Name = "p" });

            Assert.Contains("$type", RawValue("typed"));
            Assert.DoesNotContain("$type", RawValue("plain"));
            Assert.Equal("t", db.GetValue<Ticket>("typed").Name);
            Assert.Equal("p", db.GetValue<PlainTicket>("plain").Name);
        }
    }
}
