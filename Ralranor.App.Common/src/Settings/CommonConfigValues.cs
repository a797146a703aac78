namespace Ralranor.App.Common.Settings
{
    /// <summary>
    /// Keys for values kept in the settings database; members have no explicit values, so inserting
    /// one shifts all later numbers if they are stored as integers.
    /// </summary>
    public enum CommonConfigValues
    {
        UniqueAppIdDbKey,
        ProductDisplayFirstLocationRequestDbKey,
        LastSearchesDbKey,
        SettingsOrderConfirmationDbKey,
        SettingsInvoicingDbKey,
        SettingsNewsNotificationDbKey,
        SettingsShowAppUpdateInfoDbKey,
        AuthenticationSettingsDbkey,
        SettingsPreferredPayMethodDbKey,
        SettingsPayMethodsDbKey,
        SettingsShowRecentTicketsGroupDbKey,
        TimeTicketsNotification,
        TicketImmediatelyValidDbKey,
        LegalUserTrackerSwitch,
        OnBoardingRequestDbKey,
        TrackingConsentDbKey,
        TargetSystemSwitchAvailable,
        PendingTransactionsKey,
        UserNotificationDbKey,
        ShowTicketExportToWalletDbKey,
        NumberOfPurchases,
        RatingAppVersion,
        RatingAskUserOnDate,
        UserNameLastLogin,
        SettingsGoogleDataConsent,
        // Names the Norravia brand's start command and pre-purchase checks use; aliases share the value of the member they name.
        IS_ONBOARDING_FINISHED = OnBoardingRequestDbKey,
        HAS_SHOWN_TRACKING_CONSENT = TrackingConsentDbKey,
        DB_NOTIFICATION_TIMETICKET_SHOPPING = TimeTicketsNotification,
        DB_NOTIFICATION_IMMEDIATELY_VALID_SHOPPING = TicketImmediatelyValidDbKey,
        // The Dordalio brand: whether the Cibo onboarding was shown (its value in DordalioConfiguration), then aliases of the PIN and first-location keys.
        CIBO_ONBOARDING_IS_USED = 100, GENERAL_PIN_KEY = AuthenticationSettingsDbkey, SETTINGS_FIRST_LOCATION_REQUEST_KEY = ProductDisplayFirstLocationRequestDbKey
    }
}
