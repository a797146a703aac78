/*
 * Declares a key-value store contract whose single values, lists and obsolete-value reads each
 * come in synchronous and asynchronous pairs, with every type parameter required to have a
 * parameterless constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface IKeyValueDatabase
    {
        T GetValue<T>(string key) where T : new();

        Task<T> GetValueAsync<T>(string key) where T : new();

        /// <summary>
        /// GetValues and SetValues store a list under a single key, separate from the single-value
        /// methods.
        /// </summary>
        List<T> GetValues<T>(string key) where T : new();

        Task<List<T>> GetValuesAsync<T>(string key) where T : new();

        bool SetValue<T>(string key, T value) where T : new();

        Task<bool> SetValueAsync<T>(string key, T value) where T : new();

        /// <summary>
        /// Takes any sequence, while GetValues hands the stored list back as a List.
        /// </summary>
        bool SetValues<T>(string key, IEnumerable<T> value) where T : new();

        Task<bool> SetValuesAsync<T>(string key, IEnumerable<T> value) where T : new();

        /// <summary>
        /// The obsolete readers mirror the single and list getters by key and type.
        /// </summary>
        Task<T> GetObsoleteValueAsync<T>(string key) where T : new();

        T GetObsoleteValue<T>(string key) where T : new();

        Task<List<T>> GetObsoleteValuesAsync<T>(string key) where T : new();

        List<T> GetObsoleteValues<T>(string key) where T : new();
    }
}
