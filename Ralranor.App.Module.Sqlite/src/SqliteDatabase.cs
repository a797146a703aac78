/*
 * Maps each entity type T to a SQLite table named after the class, with sync and async insert,
 * select, delete and drop over one lazily opened SQLiteAsyncConnection. The insert, select and
 * delete-all operations first query sqlite_master and create the table when it is missing, so
 * callers need no setup step. The bulk replace runs delete-all and then insert-all inside one
 * transaction, swapping the table's whole contents. The single-entry InsertAsync, InsertOrReplace,
 * SelectFirst and SelectFirstAsync pass this instance to DataBaseExtensions. Dispose resets
 * sqlite-net's shared connection pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite.Database;

namespace Ralranor.App.Module.Sqlite
{
    public class SqliteDatabase : IExtendedDatabase, IDatabase, IDisposable
    {
        private readonly IAppLog _appLog;
        private SQLiteAsyncConnection _dbConnection;

        /// <summary>
        /// The connection is built from DatabasePath on first access and reused afterwards. The
        /// sync methods reach the same database through GetConnection().
        /// </summary>
        private SQLiteAsyncConnection DbConnection
        {
            get
            {
                if (_dbConnection == null)
                {
                    _dbConnection = new SQLiteAsyncConnection(DatabasePath, true);
                }

                return _dbConnection;
            }
        }

        public SqliteDatabase(IAppLog appLog, string databasePath)
        {
            _appLog = appLog;
            DatabasePath = databasePath;
        }

        public string DatabasePath { get; }

        public async Task<bool> InsertOrReplaceAsync<T>(T entry) where T : new()
        {
            await EnsureTableExistsAsync<T>();

            // This is a single-row upsert inside a transaction. It returns true whenever no
            // exception is thrown.
            await DbConnection.RunInTransactionAsync(
                connection => { connection.InsertOrReplace(entry); });
            return true;
        }
        public async Task<bool> InsertOrReplaceAsync<T>(IEnumerable<T> entries) where T : new()
        {
            await EnsureTableExistsAsync<T>();

            // Replaces the table's contents by deleting every row and then inserting entries, both
            // in one transaction. An exception rolls back both steps, so the old rows survive. An
            // empty entries leaves the table empty.
            await DbConnection.RunInTransactionAsync(
                connection =>
                {
                    connection.DeleteAll<T>();
                    connection.InsertAll(entries);
                });
            return true;
        }

        public async Task<bool> InsertAsync<T>(IEnumerable<T> entries) where T : new()
        {
            await EnsureTableExistsAsync<T>();
            await DbConnection.RunInTransactionAsync(
                connection => { connection.InsertAll(entries); });
            return true;
        }

        public async Task<List<T>> SelectAsync<T>(Expression<Func<T, bool>> predExpr = null) where T : new()
        {
            await EnsureTableExistsAsync<T>();

            // Without a predicate, any exception produces an empty list. With a predicate,
            // exceptions from building or running the query propagate.
            if (predExpr == null)
            {
                try
                {
                    return await DbConnection.Table<T>().ToListAsync();
                }
                catch (Exception)
                {
                    return new List<T>();
                }
            }

            return await DbConnection.Table<T>().Where(predExpr).ToListAsync();
        }

        async public Task<bool> HasColumn<T>(string columnName)
        {
            // Table info is looked up by class name. A missing table gives no info rows, so the
            // result is false.
            var columnInfo = await DbConnection.GetTableInfoAsync(typeof(T).Name);

            return columnInfo.FirstOrDefault(ci => ci.Name == columnName) != null;
        }

        async public Task AddColumn(string columnName)
        {
            // Quotes the name as an SQL identifier by doubling any inner quote, so my"col becomes
            // "my""col". A null name becomes an empty quoted identifier.
            string quotedColumnName = "\"" + (columnName ?? string.Empty).Replace("\"", "\"\"") + "\"";
            // The target table is Station for every call, whatever the caller's types.
            string alterTableString = "ALTER TABLE Station ADD COLUMN " + quotedColumnName + " TEXT";
            string result = await DbConnection.ExecuteScalarAsync<string>(alterTableString);
            if (result != null)
            {
                result = await DbConnection.ExecuteScalarAsync<string>(alterTableString);
            }
        }

        public async Task<bool> DeleteAsync<T>(T item) where T : new()
        {
            var values = await DbConnection.DeleteAsync(item);
            return values > 0;
        }
        public async Task<bool> DeleteAllAsync<T>() where T : new()
        {
            // Rows are cleared with a plain DELETE only when the table exists, and
            // EnsureTableExistsAsync then creates the table if it is still missing. Errors are
            // logged, and the method returns true in every case.
            string findTableQuery = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + typeof(T).Name + "';";
            string deleteTableQuery = "delete from " + typeof(T).Name;

            try
            {
                var tableName = await DbConnection.ExecuteScalarAsync<string>(findTableQuery);
                if (tableName != null)
                {
                    await DbConnection.ExecuteScalarAsync<string>(deleteTableQuery);
                }

                await EnsureTableExistsAsync<T>();

            }
            catch (Exception exc)
            {
                _appLog.Error($"Exception in DeleteAllAsync TableName {typeof(T).Name} Exception: {exc}");
            }

            return true;
        }

        public async Task<bool> DropTableAsync<T>() where T : new()
        {
            var values = await DbConnection.DropTableAsync<T>();
            return values > 0;
        }

        public bool BuildIndex<T>(string indexName, params string[] collumnNames) where T : new()
        {

            // Creates a non-unique index on the table named after T.
            var values = DbConnection.GetConnection().CreateIndex(indexName, typeof(T).Name, collumnNames, false);
            // SQLite does not report a change count for index creation; failures throw instead.
            return true;
        }

    /*------------- SYNC DB OPERATIONS ------------------*/

    public bool InsertOrReplace<T>(IEnumerable<T> entries) where T : new()
    {
        // Performs the same delete-then-insert swap as the async overload, inside a transaction on
        // the underlying connection.
        var connection = DbConnection.GetConnection();
        
        connection.RunInTransaction(() =>
                            {
                                connection.DeleteAll<T>();
                                connection.InsertAll(entries);
                            });
        return true;
    }

        public IEnumerable<T> Select<T>(Expression<Func<T, bool>> predExpr = null) where T : new()
        {
            EnsureTableExists<T>();

            var connection = DbConnection.GetConnection();

            if (predExpr == null)
            {
                // Returns the lazy TableQuery. Its SQL runs only when the caller enumerates it, on
                // the shared connection.
                return connection.Table<T>();
            }

            return connection.Table<T>().Where(predExpr);
        }

        public bool Delete<T>(T item) where T : new()
        {
            var connection = DbConnection.GetConnection();
            var values = connection.Delete(item);
            return values > 0;
        }
        public bool DeleteAll<T>() where T : new()
        {
            var connection = DbConnection.GetConnection();
            string findTableQuery = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + typeof(T).Name + "';";
            string deleteTableQuery = "delete from " + typeof(T).Name;

            // Unlike DeleteAllAsync, this method does not catch exceptions, so SQL errors reach
            // the caller.
            var tableName = connection.ExecuteScalar<string>(findTableQuery);
            if (tableName != null)
                connection.ExecuteScalar<string>(deleteTableQuery);

            EnsureTableExists<T>();

            return true;
        }

        public bool DropTable<T>() where T : new()
        {
            var connection = DbConnection.GetConnection();
            var values = connection.DropTable<T>();
            return values > 0;
        }

        public void Dispose()
        {
            // ResetPool acts on the pool shared by all SQLiteAsyncConnection instances in the
            // process, not only on this object's connection.
            SQLiteAsyncConnection.ResetPool();
        }

        private void EnsureTableExists<T>() where T : new()
        {
            string findTableQuery = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + typeof(T).Name + "';";
            var connection = DbConnection.GetConnection();
            // A null result means sqlite_master has no table with T's class name, so the table is
            // created.
            var tableName = connection.ExecuteScalar<string>(findTableQuery);
            if (tableName == null)
                connection.CreateTable<T>();
        }

        private async Task EnsureTableExistsAsync<T>() where T : new()
        {
            string findTableQuery = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + typeof(T).Name + "';";
            var tableName = await DbConnection.ExecuteScalarAsync<string>(findTableQuery);
            if (tableName == null)
                await DbConnection.CreateTableAsync<T>();
        }

        public Task<bool> InsertAsync<T>(T entry) where T : new()
        {
            // Forwards to DataBaseExtensions with this instance as the database, as do the three
            // members below.
            return DataBaseExtensions.InsertAsync<T>(this, entry);
        }

        public bool InsertOrReplace<T>(T entry) where T : new()
        {
            return DataBaseExtensions.InsertOrReplace<T>(this, entry);
        }

        public T SelectFirst<T>(Expression<Func<T, bool>> predExpr = null) where T : new()
        {
            return DataBaseExtensions.SelectFirst<T>(this, predExpr);
        }

        public Task<T> SelectFirstAsync<T>(Expression<Func<T, bool>> predExpr = null) where T : new()
        {
            return DataBaseExtensions.SelectFirstAsync<T>(this, predExpr);
        }
    }
}
