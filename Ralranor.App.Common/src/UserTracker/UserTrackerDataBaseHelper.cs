/*
 * Stores the user-tracking switch as a SettingDbEntry in a key-value database, under a key read
 * from configuration when the helper is constructed.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.UserTracker
{

    public class UserTrackerDataBaseHelper
    {
        private readonly IKeyValueDatabase _keyValueDataBase;
        private readonly string _dataBaseKey;

        public UserTrackerDataBaseHelper(IConfiguration configuration, IKeyValueDatabase keyValueDataBase)
        {
            _keyValueDataBase = keyValueDataBase;
            _dataBaseKey = configuration.GetValue<string>(CommonConfigValues.LegalUserTrackerSwitch);
        }

        /// <summary>
        /// Returns the stored IsUsed flag. When no entry exists, it returns valueToSet if initalize
        /// is true, after saving it, and false otherwise. For example, with no entry, initalize
        /// true and valueToSet true, it saves true and returns true.
        /// </summary>
        public async Task<bool> IsUserTrackerEnabled(bool initalize = false, bool valueToSet = false)
        {
            var retrievedValue = await _keyValueDataBase.GetValueAsync<SettingDbEntry>(_dataBaseKey);
            if (initalize && retrievedValue == null)
            {
                await SaveUserTrackerState(valueToSet);
            }
            // This result is not read back from the database; when no entry existed, it is
            // computed from the arguments.
            return retrievedValue?.IsUsed ?? (initalize && valueToSet);
        }

        public bool IsUserTrackerEnabledSync()
        {
            var retrievedValue = _keyValueDataBase.GetValue<SettingDbEntry>(_dataBaseKey);
            // A missing entry reads as disabled.
            return retrievedValue?.IsUsed ?? false;
        }

        public Task<bool> SaveUserTrackerState(bool newState)
        {
            var dbEntry = new SettingDbEntry
            {
                IsUsed = newState
            };
            return _keyValueDataBase.SetValueAsync(_dataBaseKey, dbEntry);
        }
    }
}
