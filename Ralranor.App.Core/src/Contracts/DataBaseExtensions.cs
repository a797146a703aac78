/*
 * Single-item and first-match helpers over IDatabase. The insert helpers wrap one entry in a
 * one-element array, or pass it straight through, to the interface's own methods. The select
 * helpers return the first row of Select or SelectAsync, or default(T) when that result is null or
 * empty.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public static class DataBaseExtensions
    {
        public static Task<bool> InsertAsync<T>(this IDatabase db, T entry) where T : new()
        {
            // The array matches the instance method InsertAsync<T>(IEnumerable<T>), and C# prefers
            // instance methods over extensions, so this call does not re-enter itself.
            return db.InsertAsync(new[] { entry });
        }

        public static bool InsertOrReplace<T>(this IDatabase db, T entry) where T : new()
        {
            return db.InsertOrReplace(new[] { entry });
        }

        public static Task<bool> InsertOrReplaceAsync<T>(this IDatabase db, T entry) where T : new()
        {
            // The interface declares InsertOrReplaceAsync<T>(T), and that instance method wins
            // over this extension, so the call forwards rather than recursing.
            return db.InsertOrReplaceAsync(entry);
        }

        public static T SelectFirst<T>(this IDatabase db, Expression<Func<T, bool>> predExpr = null) where T : new()
        {
            var results = db.Select(predExpr);
            // Both a null result and an empty sequence end in default(T), which is null for
            // reference types, so callers cannot tell them apart.
            if (results != null)
                return results.FirstOrDefault();

            return default(T);
        }

        public static async Task<T> SelectFirstAsync<T>(this IDatabase db, Expression<Func<T, bool>> predExpr = null) where T : new()
        {
            var results = await db.SelectAsync(predExpr);
            if (results != null)
                return results.FirstOrDefault();

            return default(T);
        }
    }
}
