/*
 * Stores values in one SQLite table as JSON strings under a string key, with sync and async
 * getters and setters that share one SQLiteAsyncConnection. Each write wraps the value or values
 * in a list, serializes the list with Json.NET and upserts a DbKeyValueEntry row. Each read
 * fetches the row for that key, rewrites stored type names through ConvertNonSerializableString
 * and deserializes the text back into a list. The single-value getters return that list's first
 * element. Every getter, and every setter that reaches the database, first runs EnsureTableExists,
 * which creates the table under a lock when it is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SQLite;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite.Database;

namespace Ralranor.App.Module.Sqlite
{
    public class KeyValueDatabase : IKeyValueDatabase
    {
        public const string KeyValueDatabaseFileName = "KeyValueDatabase.sqlite3";

        // db mapping
        private readonly SQLiteAsyncConnection _dbConnection;
        /// <summary>
        /// TypeNameHandling.All writes $type names into the stored JSON, so interface-typed members
        /// can be rebuilt on read. Those embedded names are what ConvertNonSerializableString
        /// rewrites before deserializing.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSettings;
        /// <summary>
        /// Serializes the check-then-create in EnsureTableExists, so two threads cannot both see a
        /// missing table and both create it.
        /// </summary>
        private readonly object _tableExistsLock;

        private readonly IAppLog _appLog;

        public KeyValueDatabase(
            IAppLog appLog,
            string databasePath,
            List<JsonConverter> converters)
        {
            _appLog = appLog;

            DatabasePath = databasePath;
            // The one connection serves async calls directly and sync calls through
            // GetConnection().
            _dbConnection = new SQLiteAsyncConnection(databasePath, true);

            _jsonSettings = new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            };

            _tableExistsLock = new object();

            // Caller converters apply only to types without IgnoreJsonSettingsAttribute, because
            // those types are handled with Json.NET defaults.
            foreach (var converter in converters)
            {
                _jsonSettings.Converters.Add(converter);
            }
        }

        public string DatabasePath { get; }

        public async Task CloseDatabase()
        {
            await _dbConnection.CloseAsync();
        }

        /// <summary>
        /// Returns default(T) when there is no row, when the JSON fails to parse, or when the
        /// stored list is empty.
        /// </summary>
        public T GetValue<T>(string key) where T : new()
        {
            return GetValueInternal<T>(key, true);
        }

        public async Task<T> GetValueAsync<T>(string key) where T : new()
        {
            return await GetValueInternalAsync<T>(key, true);
        }

        /// <summary>
        /// Returns null rather than an empty list when no row exists or deserialization fails.
        /// </summary>
        public List<T> GetValues<T>(string key) where T : new()
        {
            return GetValuesInternal<T>(key, true);
        }

        public async Task<List<T>> GetValuesAsync<T>(string key) where T : new()
        {
            return await GetValuesInternalAsync<T>(key, true);
        }

        /// <summary>
        /// The obsolete getters read rows written for types that no longer implement
        /// IKeyValueDatabaseEntry.
        /// </summary>
        public T GetObsoleteValue<T>(string key) where T : new()
        {
            return GetValueInternal<T>(key, false);
        }

        public async Task<T> GetObsoleteValueAsync<T>(string key) where T : new()
        {
            return await GetValueInternalAsync<T>(key, false);
        }

        public List<T> GetObsoleteValues<T>(string key) where T : new()
        {
            return GetValuesInternal<T>(key, false);
        }

        public async Task<List<T>> GetObsoleteValuesAsync<T>(string key) where T : new()
        {
            return await GetValuesInternalAsync<T>(key, false);
        }

        private async Task<T> GetValueInternalAsync<T>(string key, bool alertError) where T : new()
        {
            EnsureTableExists();
            // The key filter is translated to SQL. FirstOrDefaultAsync yields null when no row
            // matches, and ListFromEntry turns that into a null list.
            var result = await _dbConnection.Table<DbKeyValueEntry>()
                .Where(entry => entry.Key == key)
                .FirstOrDefaultAsync();

            var list = ListFromEntry<T>(key, alertError, result);
            return list == null ? default(T) : list.FirstOrDefault();
        }

        private List<T> GetValuesInternal<T>(string key, bool alertError) where T : new()
        {
            EnsureTableExists();
            // The sync path uses the locked underlying connection. It reads the same table as the
            // async path, so both paths see the same rows.
            var connection = _dbConnection.GetConnection();
            var result = connection.Table<DbKeyValueEntry>().FirstOrDefault(entry => entry.Key == key);

            return ListFromEntry<T>(key, alertError, result);
        }

        private async Task<List<T>> GetValuesInternalAsync<T>(string key, bool alertError) where T : new()
        {
            EnsureTableExists();
            var result = await _dbConnection.Table<DbKeyValueEntry>()
                .Where(entry => entry.Key == key)
                .FirstOrDefaultAsync();
            return ListFromEntry<T>(key, alertError, result);
        }

        private T GetValueInternal<T>(string key, bool alertError) where T : new()
        {
            EnsureTableExists();

            var connection = _dbConnection.GetConnection();
            var result = connection.Table<DbKeyValueEntry>().FirstOrDefault(entry => entry.Key == key);

            var list = ListFromEntry<T>(key, alertError, result);
            return list == null ? default(T) : list.FirstOrDefault();
        }

        public async Task<bool> SetValueAsync<T>(string key, T value) where T: new()
        {
            // A null value is refused only when T is not a Nullable<> type. For a reference type,
            // GetUnderlyingType returns null, so SetValueAsync<string>(k, null) returns false.
            // SetValueAsync<int?>(k, null) goes on and stores a one-element list holding null.
            if (_dbConnection == null || value == null && Nullable.GetUnderlyingType(typeof(T)) == null)
            {
                return false;
            }
            // A single value is stored as a one-element list, so every getter can use the same
            // List<T> deserialization.
            var valueList = new List<T> { value };
            var result = await SetValuesAsync<T>(key, valueList);
            return result;
        }

        public bool SetValue<T>(string key, T value) where T : new()
        {
            var valueList = new List<T> { value };
            return SetValues(key, valueList);
        }

        public bool SetValues<T>(string key, IEnumerable<T> value) where T: new()
        {
            EnsureTableExists();
            // Materializes the enumerable once, so the JSON is written as an array of its current
            // items.
            var list = value.ToList();
            string serializedString;

            // Types marked with IgnoreJsonSettingsAttribute are written with Json.NET defaults: no
            // $type names and none of the constructor's converters. Reads pick the branch from
            // their own T, so a value must be read with the same T it was written with for the
            // formats to match.
            if (IgnoreJsonSettings<T>())
            {
                serializedString = JsonConvert.SerializeObject(list);
            }
            else
            {
                serializedString = JsonConvert.SerializeObject(list, _jsonSettings);
            }

            var dbKeyValuePair = new DbKeyValueEntry
            {
                Key = key,
                Value = serializedString,
            };

            var connection = _dbConnection.GetConnection();
            // InsertOrReplace returns the affected row count, and any positive count means
            // success. Exceptions from this sync write propagate to the caller.
            var values = connection.InsertOrReplace(dbKeyValuePair);
            return values > 0;
        }


        public async Task<bool> SetValuesAsync<T>(string key, IEnumerable<T> value) where T : new()
        {
            if (_dbConnection == null || 
                value == null )
            {
                return false;
            }

            EnsureTableExists();
            var list = value.ToList();
            string serializedString;

            if (IgnoreJsonSettings<T>())
            {
                serializedString = JsonConvert.SerializeObject(list);
            }
            else
            {
                serializedString = JsonConvert.SerializeObject(list, _jsonSettings);
            }

            var dbKeyValuePair = new DbKeyValueEntry
            {
                Key = key,
                Value = serializedString,
            };

            // Only the database write is guarded. A serialization exception above still
            // propagates, while a failed write is logged and reported as false.
            try
            {
                var values = await _dbConnection.InsertOrReplaceAsync(dbKeyValuePair);
                return values > 0;
            }
            catch (Exception exception)
            {
                _appLog.Error(exception.Message);
                return false;
            }
        }

        private bool IgnoreJsonSettings<T>()
        {
            // The attribute is looked up on T itself. For SetValues<T> that is the declared
            // element type, not each item's runtime type.
            return typeof(T).IsDefined(typeof(IgnoreJsonSettingsAttribute));
        }

        private void EnsureTableExists()
        {
            lock (_tableExistsLock)
            {
                // Looks up the table by the literal name DbKeyValueEntry. The scalar query yields
                // null when sqlite_master has no such table.
                var commandAsString = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + nameof(DbKeyValueEntry) + "';";
                var connection = _dbConnection.GetConnection();
                var result = connection.ExecuteScalar<string>(commandAsString);
                if (result == null || result.Length == 0)
                {
                    connection.CreateTable<DbKeyValueEntry>();
                }
            }
        }

        /// <summary>
        /// Returns null when the row is missing, when its Value is null, or when Json.NET throws a
        /// JsonException. Other exceptions propagate.
        /// </summary>
        private List<T> ListFromEntry<T>(string key, bool alertError, DbKeyValueEntry result)
        {
            List<T> list = null;

            var jsonString = result?.Value;
            if (jsonString != null)
            {
                // Stored type names are rewritten first, so JSON that names a left-hand type in
                // the replacement table deserializes as the matching right-hand type.
                var s = ConvertNonSerializableString(jsonString);
                try
                {
                    if (IgnoreJsonSettings<T>())
                    {
                        list = JsonConvert.DeserializeObject<List<T>>(s);
                    }
                    else
                    {
                        list = JsonConvert.DeserializeObject<List<T>>(s, _jsonSettings);

                    }
                }
                catch (JsonException)
                {

                    // The failed deserialization never assigned list, so this returns null.
                    return list;
                }
            }
            return list;
        }

        private string ConvertNonSerializableString(string valueOld)
        {
            // Each pair maps a type name that can appear in stored JSON to the name used when
            // deserializing. The dictionary is rebuilt on every call.
            var replacementDictionary = new Dictionary<string, string>
            {
                {"\"Addresses\":{\"$type\":\"System.Collections.ObjectModel.ReadOnlyCollection`1[[Ralranor.App.Module.VasWebApi.Models.Shop.IAddress, Ralranor.App.Module.VasWebApi]], mscorlib\"" ,"\"Addresses\":{\"$type\":\"System.Collections.ObjectModel.ReadOnlyCollection`1[[Ralranor.App.Module.Ticketing.Contracts.User.IAddress, Ralranor.App.Module.Ticketing.Contracts]], mscorlib\"" },
                {"\"Ralranor.App.Module.Ticketing.Base.ImageRessource, Ralranor.App.Module.Ticketing.Base\"", "\"Ralranor.App.Core.Theme.ImageRessource, Ralranor.App.Core\"" },
                {"Ralranor.App.Module.Ticketing.WalletItem, Ralranor.App.Module.Ticketing", "Ralranor.App.Module.TicketingApp.WalletItem, Ralranor.App.Module.TicketingApp"},
                {"Ralranor.App.Module.Ticketing.ProductParameter.ProductParameter, Ralranor.App.Module.Ticketing", "Ralranor.App.Common.ProductPresentation.ProductParameter.ProductParameterApp, Ralranor.App.Common"},
                {"Ralranor.App.Module.Ticketing.ProductParameter.ParameterValue, Ralranor.App.Module.Ticketing", "Ralranor.App.Common.ProductPresentation.ProductParameter.ParameterValueApp, Ralranor.App.Common" },
                {"Ralranor.App.Module.Ticketing.Resources.ProductPresentationResource, Ralranor.App.Module.Ticketing", "Ralranor.App.Module.TicketingApp.Resources.ProductPresentationResource, Ralranor.App.Module.TicketingApp" },
                {"Ralranor.App.Module.TicketingApp.Contracts.User.LocalOnlyUserData, Ralranor.App.Module.TicketingApp.Contracts", "Ralranor.App.Module.TicketingApp.TicketingService.LocalOnlyUserData, Ralranor.App.Module.TicketingApp" },
                {"Ralranor.App.Module.Ticketing.Contracts.Strategy.ContentsCache, Ralranor.App.Module.Ticketing.Contracts", "Ralranor.App.Module.Ticketing.Contracts.Strategy.ContentsCache, Ralranor.App.Module.Ticketing" },
            };

            var newValue = valueOld;

            foreach (var replacementItem in replacementDictionary)
            {
                // string.Replace substitutes every occurrence, and each pair operates on the text
                // left by the pairs before it.
                newValue = newValue.Replace(replacementItem.Key, replacementItem.Value);
            }

            // Runs after the dictionary, so ProductParameter and ParameterValue are already mapped
            // to their ...App names. This catches the other letter-only type names in that
            // namespace. For example, "Ralranor.App.Module.Ticketing.ProductParameter.Foo,
            // Ralranor.App.Module.Ticketing" becomes
            // "Ralranor.App.Common.ProductPresentation.ProductParameter.Foo, Ralranor.App.Common".
            newValue = System.Text.RegularExpressions.Regex.Replace(newValue, "Ralranor.App.Module.Ticketing.ProductParameter.([a-zA-Z]+), Ralranor.App.Module.Ticketing", "Ralranor.App.Common.ProductPresentation.ProductParameter.$1, Ralranor.App.Common");
            // Reverses the regex for PreSellingRules alone, so that type keeps its
            // Ralranor.App.Module.Ticketing name while its siblings move to Ralranor.App.Common.
            newValue = newValue.Replace("Ralranor.App.Common.ProductPresentation.ProductParameter.PreSellingRules, Ralranor.App.Common", "Ralranor.App.Module.Ticketing.ProductParameter.PreSellingRules, Ralranor.App.Module.Ticketing");
            return newValue;
        }

    }

}
