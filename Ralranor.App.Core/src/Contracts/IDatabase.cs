/*
 * Generic storage contract keyed by entry type, where T needs a parameterless constructor except
 * in HasColumn. Many operations come as a synchronous bool method plus a Task<bool> twin. It
 * extends IDisposable, so whoever holds an instance disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    // Abstraction for the methods needed to access the database.
    public interface IDatabase : IDisposable
    {
        bool BuildIndex<T>(string indexName, params string[] collumnNames) where T : new();

        bool Delete<T>(T item) where T : new();

        Task<bool> DeleteAsync<T>(T item) where T : new();

        bool DeleteAll<T>() where T : new();

        Task<bool> DeleteAllAsync<T>() where T : new();

        bool DropTable<T>() where T : new();

        Task<bool> DropTableAsync<T>() where T : new();

        Task<bool> InsertAsync<T>(IEnumerable<T> entries) where T : new();

        bool InsertOrReplace<T>(IEnumerable<T> entries) where T : new();

        Task<bool> InsertOrReplaceAsync<T>(T entry) where T : new();

        Task<bool> InsertOrReplaceAsync<T>(IEnumerable<T> entries) where T : new();

        /// <summary>
        /// predExpr defaults to null, which callers such as SelectFirst pass through unchanged; the
        /// synchronous form yields IEnumerable&lt;T&gt;, and SelectAsync below yields a
        /// List&lt;T&gt;.
        /// </summary>
        IEnumerable<T> Select<T>(Expression<Func<T, bool>> predExpr = null) where T : new();

        Task<List<T>> SelectAsync<T>(Expression<Func<T, bool>> predExpr = null) where T : new();

        Task<bool> HasColumn<T>(string columnName);

        /// <summary>
        /// Unlike HasColumn&lt;T&gt;, this takes no type parameter, so it does not name a table.
        /// </summary>
        Task AddColumn(string columnName);
    }
}
