/*
 * Extends IDatabase with generic insert, insert-or-replace and first-match select operations for
 * types with parameterless constructors, mostly in sync and async pairs, and requires disposal.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Sqlite.Database
{
    public interface IExtendedDatabase : IDatabase, IDisposable
    {
        Task<bool> InsertAsync<T>(T entry) where T : new();

        bool InsertOrReplace<T>(T entry) where T : new();
        Task<bool> InsertOrReplaceAsync<T>(T entry) where T : new();

        T SelectFirst<T>(Expression<Func<T, bool>> predExpr = null) where T : new();
        Task<T> SelectFirstAsync<T>(Expression<Func<T, bool>> predExpr = null) where T : new();
    }
}
