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
        SettingsGoogleDataConsent
    }
}
