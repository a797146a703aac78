/*
 * Supplies configuration values keyed by CommonConfigValues: the inherited KeyValueProvider fills
 * its table from OnInitialize, and reads go through the typed GetValue, which callers can also
 * reach through IConfiguration. Every entry here is the storage key string of a locally saved
 * setting. For instance, GetValue<string>(CommonConfigValues.AuthenticationSettingsDbkey) returns
 * "AuthenticationSettingsDbkey", and AuthenticationServicesConfigs passes that string as the
 * database key of the PIN and fingerprint configs. Subclasses must supply AppName.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.BaseClasses;


namespace Ralranor.App.Common.Settings
{
    /// <summary>
    /// Maps configuration keys to the storage keys used for locally persisted user settings.
    /// </summary>
    public abstract class CommonConfiguration : KeyValueProvider<CommonConfigValues>, IConfiguration
    {
        /// <summary>
        /// Abstract with a protected setter, so each concrete configuration decides the name, and
        /// only it or its subclasses may assign it.
        /// </summary>
        public abstract string AppName { get; protected set; }

        /// <summary>
        /// The string values are the stored keys; changing one makes previously saved settings
        /// unreachable under the new key, and each string must stay unique.
        /// </summary>
        protected override Dictionary<CommonConfigValues, object> OnInitialize()
        {
            // The values are typed as object but each one here is a string. Several stored keys
            // differ from their enum member names; for example, TicketImmediatelyValidDbKey maps
            // to "TicketImmediatelyValidSwitchKey". So the string, not the member name, is what
            // identifies saved data.
            return new Dictionary<CommonConfigValues, object>
            {
                {CommonConfigValues.UniqueAppIdDbKey, "UniqueAppInstallId" },
                {CommonConfigValues.ProductDisplayFirstLocationRequestDbKey, "FirstLocationRequest" },
                {CommonConfigValues.LastSearchesDbKey, "LastSearches"},
                {CommonConfigValues.SettingsOrderConfirmationDbKey, "OrderConfirmation"},
                {CommonConfigValues.SettingsInvoicingDbKey, "Invoicing"},
                {CommonConfigValues.AuthenticationSettingsDbkey, "AuthenticationSettingsDbkey"},
                {CommonConfigValues.SettingsNewsNotificationDbKey, "NewsNotification"},
                {CommonConfigValues.SettingsShowAppUpdateInfoDbKey, "ShowAppUpdateInfo"},
                {CommonConfigValues.SettingsPayMethodsDbKey, "PayMethodsDbKey"},
                {CommonConfigValues.SettingsPreferredPayMethodDbKey, "PreferredPayMethod"},
                {CommonConfigValues.SettingsShowRecentTicketsGroupDbKey, "ShowRecentTicketsGroup"},
                {CommonConfigValues.TimeTicketsNotification, "TimeTicketsNotification"},
                {CommonConfigValues.TicketImmediatelyValidDbKey, "TicketImmediatelyValidSwitchKey" },
                {CommonConfigValues.LegalUserTrackerSwitch, "LegalPiwikSwitchKey" },
                {CommonConfigValues.OnBoardingRequestDbKey, "OnBoardingRequestDbKeyKey" },
                {CommonConfigValues.TrackingConsentDbKey, "TrackingConsentDbKey"},
                {CommonConfigValues.TargetSystemSwitchAvailable, "TargetSystemSwitchAvailableDbKey" },
                {CommonConfigValues.PendingTransactionsKey, "PendingTransactions"},
                {CommonConfigValues.UserNotificationDbKey, "UserNotifications"},
                { CommonConfigValues.ShowTicketExportToWalletDbKey, "ShowTicketExportToWallet" },
                { CommonConfigValues.NumberOfPurchases, "NumberOfPurchases" },
                { CommonConfigValues.RatingAppVersion, "RatingAppVersion" },
                { CommonConfigValues.RatingAskUserOnDate, "RatingAskUserOnDate" },
                   { CommonConfigValues.UserNameLastLogin, "UserNameLastLogin" },
                {CommonConfigValues.SettingsGoogleDataConsent, "GoogleDataConsent" },
            };
        }

        /// <summary>
        /// Explicit interface implementation forwarding to the base provider's typed lookup.
        /// </summary>
        T IConfiguration.GetValue<T>(Enum confDataItem)
        {
            // Explicit interface members cannot be called by simple name, so this call binds to
            // the inherited GetValue<T> instead of recursing into itself.
            return GetValue<T>(confDataItem);
        }
    }
}
