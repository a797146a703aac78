namespace Ralranor.App.Core.Contracts
{
    public enum SettingProperty
    {
        OrderConfirmation,
        Invoicing,
        AppUpdateInfo,
        // Names the App payment providers (022, 026, 028, 030) read the order-confirmation setting by; aliases share its value.
        HasToSendOrderConfirmation = OrderConfirmation, SendClientOrderConfirmations = OrderConfirmation, SendOrderEmails = OrderConfirmation, PAYCONFIRM = OrderConfirmation,
        // Name the Google Pay app provider (024) reads it by; alias of it.
        ShowPuchaseConfirmationOverlay = OrderConfirmation
    }

    public enum Platform
    {
        Android,
        Ios
    }

    public enum RequestState
    {
        Explicit,
        Implicit,
        Background,
        Open
    }

    /// <summary>
    /// ErrorNoUser is returned when no user is signed in.
    /// </summary>
    public enum IsPinUsedCodes
    {
        IsUsed,
        IsNotUsed,
        ErrorNoUser,
        AlreadyUsed,
        NoUserLogedIn,
        Used,
        UserIsNotUsingPin
    }

    /// <summary>
    /// Result of a PIN setup flow; only Success means a PIN was stored.
    /// </summary>
    public enum SetupPinCodes
    {
        Success,
        Cancelled,
        NoPinAvailable,
        IsNotUsed,
        SavingError,
        ErrorNoUser,
        UnknownError,
        AuthenticationDenied,
        CannotSyncSoIgnore,
        DevelopError,
        Error,
        ErrorMissmatch,
        NoPinSet,
        NoUserLogedIn,
        NotLoggedInSoNoSync,
        PinUsageChangeFailed,
        SavingFailed,
        SuccessSaved,
        Successful,
        UserDoesntUsePin
    }

    public enum Permission
    {
        Gps,
        Notifications,
        Camera,
        WriteExternalStorage,
        GpsPrecise,
        Calendar,
        GpsAlways,
        GpsAlwaysPrecise,
        AdressbookPermission,
        // Names the Android permission helper (012) uses; aliases share the value of the member they name.
        AccessCoarseLocation = Gps,
        AccessFineLocation = GpsPrecise,
        PostNotifications = Notifications,
        WriteCalendar = Calendar
    }

    /// <summary>
    /// Abort means the dialog was dismissed without a choice.
    /// </summary>
    public enum PermissionDialogResult
    {
        Allow,
        Deny,
        Abort,
        // Names the Android permission helper (012) uses: no dialog shown goes on as Allow, and a
        // dialog cancelled anyway is Abort.
        None = Allow,
        CancelAnyway = Abort
    }
}
