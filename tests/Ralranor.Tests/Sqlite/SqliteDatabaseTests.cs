/*
 * Runs SqliteDatabase's insert, replace, select, delete and column operations against a file in a
 * fresh temp folder. Trip, with an int key, is used for row operations, and Station is the table
 * the column tests alter. Each test gets its own folder, created in the constructor and deleted in
 * Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using SQLite;
using Xunit;

namespace Ralranor.Tests.Sqlite
{
    [Collection(SqliteCollection.Name)]
    public class SqliteDatabaseTests : IDisposable
    {
        public class Trip
        {
            [PrimaryKey]
            public int Id { get; set; }
            public string Line { get; set; }
        }

        /// <summary>Named like the cache table that AddColumn alters.</summary>
        public class Station
        {
            [PrimaryKey]
            public string Id { get; set; }
        }

        /// <summary>
        /// Unique per test instance, so no two tests share a database file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-db-" + Guid.NewGuid().ToString("N"));
        private readonly SqliteDatabase _db;

        public SqliteDatabaseTests()
        {
            Directory.CreateDirectory(_folder);
            _db = new SqliteDatabase(new NullAppLog(), Path.Combine(_folder, "CacheDatabase.db3"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static Trip[] Trips(params int[] ids) => ids.Select(i => new Trip { Id = i, Line = "L" + i }).ToArray();

        [Fact]
        public async Task ListInsertOrReplaceReplacesTheTableAndSingleOneUpdatesARow()
        {
            // Two rows, then a single replace that changes only the row with key 2.
            await _db.InsertAsync(Trips(1, 2));
            await _db.InsertOrReplaceAsync(new Trip { Id = 2, Line = "X" });
            Assert.Equal(new[] { "L1", "X" }, (await _db.SelectAsync<Trip>()).OrderBy(t => t.Id).Select(t => t.Line));
            Assert.Equal("X", (await _db.SelectFirstAsync<Trip>(t => t.Id == 2)).Line);

            // The list overload, called with an IEnumerable, leaves only the given rows, so keys 1
            // and 2 are gone.
            await _db.InsertOrReplaceAsync(Trips(3).AsEnumerable());
            Assert.Equal(new[] { 3 }, _db.Select<Trip>().Select(t => t.Id));
        }

        [Fact]
        public async Task DeleteRemovesByKeyAndDeleteAllLeavesAnEmptyTable()
        {
            await _db.InsertAsync(Trips(1, 2, 3));
            Assert.True(await _db.DeleteAsync(new Trip { Id = 1 }));
            Assert.True(_db.Delete(new Trip { Id = 2 }));
            // Deleting a key that is already gone answers false, so the result tells whether a row
            // was removed.
            Assert.False(_db.Delete(new Trip { Id = 2 }));
            Assert.Equal(new[] { 3 }, _db.Select<Trip>(t => t.Id > 0).Select(t => t.Id));

            Assert.True(await _db.DeleteAllAsync<Trip>());
            Assert.Empty(await _db.SelectAsync<Trip>());
            // DeleteAll on Station succeeds, and the table keeps its Id column.
            Assert.True(_db.DeleteAll<Station>());
            Assert.True(await _db.HasColumn<Station>("Id"));
        }

        [Fact]
        public async Task MissingStationColumnIsAdded()
        {
            // Selecting from Station does not add the column by itself, as the checks before and
            // after it show.
            Assert.False(await _db.HasColumn<Station>("Ifopt"));
            Assert.Empty(await _db.SelectAsync<Station>());
            Assert.False(await _db.HasColumn<Station>("Ifopt"));

            // AddColumn takes only the column name and alters the Station table, as HasColumn then
            // confirms.
            await _db.AddColumn("Ifopt");
            Assert.True(await _db.HasColumn<Station>("Ifopt"));
        }
    }
}
