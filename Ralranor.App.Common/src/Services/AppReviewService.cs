/*
 * Tracks how many tickets the user has bought and decides when to ask for a store review, keeping
 * its counters and dates in a key-value database under keys read from configuration.
 * DidPurchaseTicket raises the purchase count, and PresentRating runs three checks in a fixed
 * order: enough purchases, not already rated for this installed version, and the stored next-ask
 * date has passed. If all pass, it requests a review through the helper and stores a new next-ask
 * date. Each setting comes from the optional config object and falls back to the static defaults
 * when that object or the property is null. The alert methods show a message through the presenter
 * and map the tapped button index to a result.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Settings;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Contracts;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Services
{
    public class AppReviewService : IAppReviewService
    {
        private readonly ICoreApp _coreApp;
        private IFeatureFlags _featureFlags;
        private IKeyValueDatabase _db;
        private IAppReviewServiceConfig _config;
        private ITimeService _timeService;
        /// <summary>
        /// Static defaults are used wherever _config is null or leaves the matching property null.
        /// </summary>
        private static bool RatingOncePerVersionDefault = true;
        private static int RatingAfterNumberOfPurchasesDefault = 5;
        private static int RatingAgainAfterNumberOfDaysDefault = 180;
        private IAppReviewHelper _appReviewHelper;
        private IConfiguration _configuration;
        private IResourcesCacheService _resourcesCacheService;

        /// <summary>
        /// appReviewServiceConfig and appReviewHelper may be omitted; a null helper makes
        /// DidPurchaseTicket and PresentRating return without doing anything.
        /// </summary>
        public AppReviewService(
            ICoreApp coreApp,
            IKeyValueDatabase keyValueDatabase,
            IFeatureFlags featureFlags,
            ITimeService timeService,
            IConfiguration configuration,
            IResourcesCacheService resourcesCacheService,
            IAppReviewServiceConfig appReviewServiceConfig = null,
            IAppReviewHelper appReviewHelper = null)
        {
            this._coreApp = coreApp;
            this._db = keyValueDatabase;
            this._featureFlags = featureFlags;
            this._config = appReviewServiceConfig;
            this._timeService = timeService;
            this._configuration = configuration;
            this._resourcesCacheService = resourcesCacheService;
            this._appReviewHelper = appReviewHelper;
        }

        public async Task DidPurchaseTicket()
        {
            if (!_featureFlags.HasStoreReview || _appReviewHelper == null)
            {
                return;
            }
            // increase purchase count by 1
            var numberOfPurchasesDbKey = this._configuration.GetValue<string>(CommonConfigValues.NumberOfPurchases);
            // The older stored int is read first, then the IntDatabaseEntry form, then 0; for
            // example, a stored 4 becomes 5 and is written back as an IntDatabaseEntry.
            int val = (await _db.GetObsoleteValueAsync<int?>(numberOfPurchasesDbKey)) ?? (await _db.GetValueAsync<IntDatabaseEntry>(numberOfPurchasesDbKey))?.Value ?? 0;
            val++;
            await _db.SetValueAsync(numberOfPurchasesDbKey, new IntDatabaseEntry() { Value = val });
        }

        /// <summary>
        /// The checks short-circuit, so the version and date lookups run only once the purchase
        /// threshold is met.
        /// </summary>
        public async Task PresentRating()
        {

            if (!_featureFlags.HasStoreReview || _appReviewHelper == null)
            {
                return;
            }

            var hasMinPurchases = await IsPurchasesEnabledForRating(_configuration);
            if (!hasMinPurchases)
            {
                return;
            }

            var isVersionEnabled = await IsVersionEnabledForRating(_configuration);
            if (!isVersionEnabled)
            {
                return;
            }

            var isDateValid = await IsLastRatingDateValid(_configuration);
            if (!isDateValid)
            {
                return;
            }
            await PresentReviewDialog();

            // The next-ask date is written after the review request, so later calls are blocked by
            // IsLastRatingDateValid until that date; the default is 180 days from the current
            // server time.
            await SetNextRatingDate(this._config?.RatingAgainAfterNumberOfDays ?? RatingAgainAfterNumberOfDaysDefault);

        }

        protected async Task SetNextRatingDate(int offsetDays)
        {
            var key = this._configuration.GetValue<string>(CommonConfigValues.RatingAskUserOnDate);
            // The date is stored as text through DateTime.ToString() and read back with
            // DateTime.Parse, so both sides depend on the same format.
            await this._db.SetValueAsync(key, new SettingDbEntry() { Value = this._timeService.CurrentServerTime.AddDays(offsetDays).ToString() });
        }

        protected async Task PresentReviewDialog()
        {
            await this._appReviewHelper?.RequestReview();
        }

        protected async Task PresentImproveDialog()
        {
            // Opens the support mail command only when an IGlobalCommands service is registered,
            // because the null-conditional call otherwise does nothing.
            this._coreApp.GetService<IGlobalCommands>()?.SupportMailCommand.Execute();
        }

        protected async Task<SatisfactionResult> PresentSatisfactionAlert()
        {
            // The cooldown date is set before the alert is shown, so it holds whichever button the
            // user picks.
            await SetNextRatingDate(this._config?.RatingAgainAfterNumberOfDays ?? RatingAgainAfterNumberOfDaysDefault);
            // Each text uses the config value when present and otherwise the resource string;
            // button order is yes then no, which the switch below relies on.
            var result = await this._coreApp.GetService<IPresenter>().ShowMessageAsync(this._config?.AlertSatisfactionConfig?.Message ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_SATISFACTION_MESSAGE), this._config?.AlertSatisfactionConfig?.Title ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_SATISFACTION_TITLE), testAutomationId: UITestAutomation.Rating.AlertSatisfaction, buttonNames: new[] { this._config?.AlertSatisfactionConfig?.ButtonYesLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_SATISFACTION_BUTTON_YES_LABEL), this._config?.AlertSatisfactionConfig?.ButtonNoLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_SATISFACTION_BUTTON_NO_LABEL) });
            // Index 0 means yes; 1 and any other value, such as a dismissal index, count as NO.
            switch (result)
            {
                case 0: return SatisfactionResult.YES;
                case 1: return SatisfactionResult.NO;
                default:
                    return SatisfactionResult.NO;
            }
        }

        protected async Task<RatingResult> PresentRatingAlert()
        {
            // Three buttons in the order yes, later, no; this order defines the indices mapped
            // below.
            var result = await this._coreApp.GetService<IPresenter>().ShowMessageAsync(this._config?.AlertRatingConfig?.Message ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_RATING_MESSAGE), this._config?.AlertRatingConfig?.Title ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_RATING_TITLE), testAutomationId: UITestAutomation.Rating.AlertRating, buttonNames: new[] { this._config?.AlertRatingConfig?.ButtonYesLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_RATING_BUTTON_YES_LABEL), this._config?.AlertRatingConfig?.ButtonLaterLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_RATING_BUTTON_LATER_LABEL), this._config?.AlertRatingConfig?.ButtonNoLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_RATING_BUTTON_NO_LABEL) });

            // Indices 0, 1 and 2 map to YES, LATER and NO; any other value falls back to NO.
            switch(result)
            {
                case 0: return RatingResult.YES;
                case 1: return RatingResult.LATER;
                case 2: return RatingResult.NO;
                default:
                    return RatingResult.NO;
            }
        }

        protected async Task<ImproveResult> PresentImproveAlert()
        {
            var result = await this._coreApp.GetService<IPresenter>().ShowMessageAsync(this._config?.AlertImproveConfig?.Message ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_IMPROVE_MESSAGE), this._config?.AlertImproveConfig?.Title ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_IMPROVE_TITLE), testAutomationId: UITestAutomation.Rating.AlertImprove, buttonNames: new[] { this._config?.AlertImproveConfig?.ButtonYesLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_IMPROVE_BUTTON_YES_LABEL), this._config?.AlertImproveConfig?.ButtonNoLabel ?? this._resourcesCacheService.GetResString(Text.RATING_ALERT_IMPROVE_BUTTON_NO_LABEL) });
            
            // Index 0 is YES; every other index is treated as NO.
            switch (result)
            {
                case 0: return ImproveResult.YES;
                case 1: return ImproveResult.NO;
                default:
                    return ImproveResult.NO;
            }
        }

        protected async Task<bool> IsPurchasesEnabledForRating(IConfiguration configuration)
        {
            var numberOfPurchasesDbKey = configuration.GetValue<string>(CommonConfigValues.NumberOfPurchases);
            // The count is read the same way as in DidPurchaseTicket; with the default threshold
            // of 5, a count of 5 passes and 4 does not.
            var numberOfPurchases = (await _db.GetObsoleteValueAsync<int?>(numberOfPurchasesDbKey)) ?? (await _db.GetValueAsync<IntDatabaseEntry>(numberOfPurchasesDbKey))?.Value ?? 0;
            var config = this._config?.RatingAfterNumberOfPurchases ?? RatingAfterNumberOfPurchasesDefault;
            if (numberOfPurchases >= config)
            {
                return true;
            }
            return false;
        }

        protected async Task<bool> IsLastRatingDateValid(IConfiguration configuration)
        {
            // A missing entry or a null value means no date was set, so rating is allowed.
            var ratingAskUserOnDateDbKey = configuration.GetValue<string>(CommonConfigValues.RatingAskUserOnDate);
            var entry = await _db.GetValueAsync<SettingDbEntry>(ratingAskUserOnDateDbKey);
            if (entry != null)
            {
                if (entry.Value != null)
                {
                    // An unparsable stored string makes DateTime.Parse throw a FormatException,
                    // which propagates out of PresentRating.
                    var date = DateTime.Parse(entry.Value);
                    // The comparison is strict, so a stored date equal to the current server time
                    // allows the dialog.
                    if (date > _timeService.CurrentServerTime)
                    {
                        // disable rating dialog
                        return false;
                    }
                }
            }
            return true;
        }

        protected async Task<bool> IsVersionEnabledForRating(IConfiguration configuration)
        {
            // With once-per-version turned off, the version check always passes.
            if (!(this._config?.RatingOncePerVersion ?? RatingOncePerVersionDefault))
            {
                return true;
            }
            // The installed version is read straight from the plugin's static Current rather than
            // through an injected service.
            var versionInstalled = Plugin.LatestVersion.CrossLatestVersion.Current.InstalledVersionNumber;
            var ratingAppVersionDbKey = configuration.GetValue<string>(CommonConfigValues.RatingAppVersion);
            var entry = await _db.GetValueAsync<SettingDbEntry>(ratingAppVersionDbKey);
            if (entry != null)
            {
                if (entry.Value != null)
                {
                    var versionDb = entry.Value;
                    // This is an exact string comparison: if the stored version equals the
                    // installed one, this version is treated as already rated; a missing or null
                    // entry allows the dialog.
                    if (versionInstalled.Equals(versionDb))
                    {
                        // disable rating dialog
                        return false;
                    }
                }
            }       
            return true;
        }
    }
}
