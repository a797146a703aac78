/*
 * Decides whether the installed app is below a minimum version supplied by the web API and, if so,
 * shows a forced-update dialog and stops. Otherwise it may offer an optional update prompt. The
 * minimum versions are cached in the key-value database, so when the API call fails or returns
 * incomplete data the last stored value is used instead. The cache is read in the obsolete format
 * first and then in the current entry format. The optional prompt appears only when the
 * latest-version plugin reports a newer release, the feature flag is on, and either no prompt was
 * ever recorded or the setting is enabled and seven days have passed. DoShowUpdateInfo stores the
 * prompt time after every answer, and that time drives the next seven-day window.
 */
using System;
using System.Threading.Tasks;
using Plugin.LatestVersion;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Services.Interfaces;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Entry shape that CheckVersion writes to cache the minimum version for each platform.
    /// </summary>
    public class MinimumVersionDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string AndroidVersion { get; set; }
        public string IosVersion { get; set; }
    }

    public class AppVersionUpdateHelper : IAppVersionUpdateHelper
    {
        /// <summary>
        /// Database key holding the server time of the last optional update prompt.
        /// </summary>
        private const string VersionUpdateDbKey = "AppVersionUpdateLastUpdate";

        /// <summary>
        /// Database key holding the cached minimum-version response.
        /// </summary>
        private const string MinimumVersionApiResponseDbKey = "MinimumVersionApiResponse";

        /// <summary>
        /// Tage die vergehen müssen um ein weiteres mal nach dem Update der App zu fragen
        /// </summary>
        private const int DaysPassedTillAskAgain = 7;

        private readonly IAppStoreHelper _appStoreHelper;
        private readonly IVasWebApi _webApi;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IFeatureFlags _featureFlags;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly IPlatformService _platformService;
        private readonly ISettingsHelper _settingsHelper;
        private readonly ITimeService _timeService;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly ICrossLatestVersion _crossLatestVersion;
        private readonly ICoreApp _coreApp;

        public AppVersionUpdateHelper(
            ICoreApp coreApp,
            IPresenter presenter,
            IResourcesCacheService resourcesCacheService,
            IKeyValueDatabase keyValueDatabase,
            ITimeService timeService,
            IPlatformService platformService,
            IFeatureFlags featureFlags,
            ISettingsHelper settingsHelper,
            IAppStoreHelper appStoreHelper,
            IVasWebApi vasWebApi,
            ISystemInfoHelper systemInfoHelper,
            ICrossLatestVersion crossLatestVersion)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;

            _keyValueDatabase = keyValueDatabase;
            _timeService = timeService;
            _platformService = platformService;
            _featureFlags = featureFlags;
            _settingsHelper = settingsHelper;
            _appStoreHelper = appStoreHelper;
            _webApi = vasWebApi;
            _systemInfoHelper = systemInfoHelper;
            _crossLatestVersion = crossLatestVersion;
        }

        /// <summary>
        /// Any exception ends the whole check silently, so a failure in one step also skips every
        /// later step. After the forced dialog it returns without reaching the optional prompt.
        /// </summary>
        public async Task CheckVersion()
        {
            try
            {
                bool isOldVersion = false;

                // Get information from api
                bool isMinimumVersionApiSuccess = false;
                Module.VasWebApi.Models.Information.MinimumVersionResponseModel versionResponse = null;
                var response = await _webApi.InformationApi.GetMinimumVersion();
                if (response.Success)
                {
                    // Both platform versions must be non-blank before the response is cached or
                    // used. A partial response therefore leaves the old cache intact and falls
                    // through to it.
                    if (!string.IsNullOrWhiteSpace(response.Content?.AndroidVersion) && !string.IsNullOrWhiteSpace(response.Content?.IosVersion))
                    {
                        versionResponse = response.Content;

                        await _keyValueDatabase.SetValueAsync(MinimumVersionApiResponseDbKey, new MinimumVersionDatabaseEntry() { AndroidVersion = versionResponse.AndroidVersion, IosVersion = versionResponse.IosVersion });
                        isMinimumVersionApiSuccess = true;
                    }
                }

                // Fallback order is the obsolete-format value first, then the current entry. If
                // neither exists, versionResponse stays null and no forced update can happen.
                if (!isMinimumVersionApiSuccess)
                {
                    // obsolete database
                    var obsoleteApiResponse = _keyValueDatabase.GetObsoleteValue<Module.VasWebApi.Models.Information.MinimumVersionResponseModel>(MinimumVersionApiResponseDbKey);
                    if (obsoleteApiResponse != null)
                    {
                        versionResponse = obsoleteApiResponse;
                    }
                    else
                    {
                        var versionResponseFromDatabase = _keyValueDatabase.GetValue<MinimumVersionDatabaseEntry>(MinimumVersionApiResponseDbKey);

                        if (versionResponseFromDatabase != null)
                        {
                            versionResponse = new Module.VasWebApi.Models.Information.MinimumVersionResponseModel() { AndroidVersion = versionResponseFromDatabase.AndroidVersion, IosVersion = versionResponseFromDatabase.IosVersion };
                        }
                    }
                }

                if (versionResponse is object)
                {
                    var versionToCompare = versionResponse.AndroidVersion;
                    if (_platformService.GetPlatform() == Platform.iOS)
                    {
                        versionToCompare = versionResponse.IosVersion;
                    }

                    // CompareVersion also returns false when either version does not have exactly
                    // three parts, so a malformed minimum version triggers the forced dialog.
                    // Non-numeric parts make int.Parse throw, and the catch below then ends the
                    // check.
                    if (!CompareVersion(_systemInfoHelper.GetAppVersion(), versionToCompare))
                    {
                        isOldVersion = true;
                    }
                }

                if (isOldVersion)
                {
                    var forceAppUpdateViewModel = _coreApp.GetService<IForceAppUpdateViewModel>();
                    await _presenter.PresentDialogAsync(forceAppUpdateViewModel);
                    return;
                }

                // Versucht den Update Screen im Appstore zu erkennen
                var isLatest = await _crossLatestVersion.Current.IsUsingLatestVersion();

                // The obsolete format is read first, then the current entry. The value is null
                // when no prompt has ever been recorded.
                DateTime? versionUpdateInfo = await _keyValueDatabase.GetObsoleteValueAsync<DateTime?>(VersionUpdateDbKey) ?? (await _keyValueDatabase.GetValueAsync<DateTimeDatabaseEntry>(VersionUpdateDbKey))?.Value;

                // With no stored setting, repeated prompting stays enabled.
                bool isChecked = true;

                var setting = await _settingsHelper.GetSetting(SettingProperty.ShowAppUpdateInfo);
                if (setting != null)
                {
                    isChecked = setting.IsUsed;
                }

                if (!isLatest)
                {
                    if (_featureFlags.ShowAppUpdateInfo)
                    {
                        // A missing timestamp shows the prompt even when the setting is off.
                        // Example: prompted at day 1 and the server time is now day 9, so 9 − 7 =
                        // 2 > 1 and the prompt shows. At day 7, 0 > 1 is false and nothing shows.
                        if (!versionUpdateInfo.HasValue || (isChecked && _timeService.CurrentServerTime.AddDays(-DaysPassedTillAskAgain) > versionUpdateInfo))
                        {
                            await DoShowUpdateInfo();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Kein Fehler
            }
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        /// <summary>
        /// Builds the localized prompt with the platform's store name, offers three buttons, and
        /// acts on the index of the chosen button.
        /// </summary>
        private async Task DoShowUpdateInfo()
        {
            var title = GetResString(Text.NEW_APP_VERSION);
            string appStore = GetResString(Text.PLAY_STORE);

            if (_platformService.GetPlatform() == Platform.iOS)
            {
                appStore = GetResString(Text.APP_STORE);
            }

            var text = string.Format(GetResString(Text.ASK_FOR_UPDATING_APP), appStore);

            var buttonYes = GetResString(Text.YES);
            var buttonNo = GetResString(Text.NO);
            var buttonNoAndNeverAgain = GetResString(Text.NO_AND_NEVER_SHOW_AGAIN);
            int result = await _presenter.ShowMessageAsync(
                text,
                title,
                UITestAutomation.ASK_FOR_UPDATING_APP,
                new string[] { buttonYes, buttonNo, buttonNoAndNeverAgain });

            // The case numbers match the order of the button array passed above. Any other result
            // falls through, but the timestamp is still written.
            switch (result)
            {
                // Yes
                case 0:

                    // The URL is empty on iOS when no Apple id resource exists, and then the store
                    // is not opened.
                    var appStoreUrl = GetAppStoreUrlFromCurrentApp();
                    if (!string.IsNullOrWhiteSpace(appStoreUrl))
                    {
                        await _appStoreHelper.OpenAppStore(appStoreUrl);
                    }

                    break;

                // No
                case 1:

                    break;

                // No and never ask again
                case 2:

                    // The setting key comes from configuration rather than a constant. The entry
                    // is stored with IsUsed false.
                    var keyString = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.SettingsShowAppUpdateInfoDbKey);
                    await _keyValueDatabase.SetValueAsync(keyString, new SettingDbEntry() { Id = keyString, IsUsed = false });
                    break;
            }

            // The timestamp is written after every answer, including Yes, so the seven-day wait
            // restarts each time the prompt is shown.
            await _keyValueDatabase.SetValueAsync(VersionUpdateDbKey, new DateTimeDatabaseEntry() { Value = _timeService.CurrentServerTime });
        }

        /// <summary>
        /// Returns true when currentVersion is equal to or newer than minimumVersion, comparing
        /// major, minor and build as integers in that order. Example: "2.10.0" against "2.9.5"
        /// gives minor 10 &gt; 9, so true, where a string comparison would say otherwise. "1.2.3"
        /// against "1.2.4" gives build 3 &lt; 4, so false. A null argument throws at Split.
        /// </summary>
        public bool CompareVersion(string currentVersion, string minimumVersion)
        {
            var currentSplitVersion = currentVersion.Split('.');
            var minimumSplitVersion = minimumVersion.Split('.');

            if (currentSplitVersion.Length != 3 || minimumSplitVersion.Length != 3)
            {
                return false;
            }

            // Parts such as "3-beta" make int.Parse throw a FormatException instead of returning
            // false.
            var currentMajor = int.Parse(currentSplitVersion[0]);
            var currentMinor = int.Parse(currentSplitVersion[1]);
            var currentBuild = int.Parse(currentSplitVersion[2]);

            var minimumMajor = int.Parse(minimumSplitVersion[0]);
            var minimumMinor = int.Parse(minimumSplitVersion[1]);
            var minimumBuild = int.Parse(minimumSplitVersion[2]);

            if (currentSplitVersion.Length == 3 && minimumSplitVersion.Length == 3)
            {
                if (currentMajor > minimumMajor)
                {
                    return true; // TRUE; The app is using the current major version (latest version)
                }
                else if (currentMajor < minimumMajor)
                {
                    return false; // FALSE; There is a new major version available (because of breaking changes in the backend)
                }
                else if (currentMajor == minimumMajor)
                {
                    if (currentMinor > minimumMinor)
                    {
                        return true; // TRUE; It's the latest version number because there is a bugfix in the code also, but still compatible to the current Rest-API
                    }
                    else if (currentMinor < minimumMinor)
                    {
                        return false; // FALSE; There is a new version available with new features, but without breaking changes in the backend
                    }
                    else
                    {
                        if (currentMinor == minimumMinor)
                        {
                            return currentBuild >= minimumBuild; // RESULT; If bugfixes available, you need to get them
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gibt die relevante App-Store URL von der App anhand der Platform zurück, auf der die
        /// ausgeführte App läuft.
        /// </summary>
        public string GetAppStoreUrlFromCurrentApp()
        {
            // The Android link is the default, and the iOS branch replaces it.
            string appStoreUrl = GetResString(Text.ANDROID_APP_STORE_LINK);

            if (_platformService.GetPlatform() == Platform.iOS)
            {
                string appleId = GetResString(Text.IOS_APPLE_ID);

                // Without an Apple id the result is an empty string and an error is logged.
                // Callers must treat empty as "no store link".
                if (appleId != null && !string.IsNullOrWhiteSpace(appleId))
                {
                    // Format und AppId aus Ressource lesen für iOS
                    appStoreUrl = string.Format(
                        GetResString(Text.IOS_APP_STORE_LINK_FORMAT),
                        appleId);
                }
                else
                {
                    appStoreUrl = "";
                    Ralranor.App.Core.Logging.LoggerExtensions.Error(_coreApp.AppLog, "iOS: AppleId nicht hinterlegt (wird benötigt für Verlinkung zum Appstore)");
                }
            }

            return appStoreUrl;
        }
    }
}
