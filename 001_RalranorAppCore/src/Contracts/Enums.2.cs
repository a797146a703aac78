namespace Ralranor.App.Core.Contracts
{
    public enum SettingProperty
    {
        OrderConfirmation,
        Invoicing,
        AppUpdateInfo,
        // Names the App payment providers (022, 026, 028, 030) read the order-confirmation setting by; aliases share its value.
        HasToSendOrderConfirmation = OrderConfirmation, SendClientOrderConfirmations = OrderConfirmation, SendOrderEmails = OrderConfirmation, PAYCONFIRM = OrderConfirmation,
        // Name the shared screens (007) read the app-update setting by.
        ShowAppUpdateInfo = AppUpdateInfo,
        // Name the Google Pay app provider (024) reads it by; alias of it.
        ShowPuchaseConfirmationOverlay = OrderConfirmation
    }

    public enum Platform
    {
        Android,
        Ios,
        iOS = Ios,
        // Name the Dordalio check-in (038) uses.
        IOS = Ios
    }

    public enum RequestState
    {
        Explicit,
        Implicit,
        Background,
        Open,
        RestoreOsPermissionSettings,
        Undefined,
        Manual,
        IsUserAction,
        CurrentState,
        Automatic,
        FromCache,
        // Names the settings screen (007) uses: Request asks, Show opens the system settings.
        Request = Explicit, Show = RestoreOsPermissionSettings,
        // Names the relation search (007) uses: HtPermission asks, Normal only reads the state.
        Normal = Implicit, HtPermission = Explicit,
        // Names the travel enquiry (009) locates the user by: a locate the user starts asks, the one on opening a screen only reads the state.
        ModalRequest = Explicit, SinglePriority = Explicit, Foreground = Explicit, Partial = Implicit, SinglePriorityOnly = Implicit, ForegroundDontAskPermission = Implicit,
        // Name the brand's tariff point map (005) reads the state by, without asking.
        DENY = Implicit,
        // Names the Dordalio brand (038) uses: Prepare and Granted ask, DenyPrepare and NotAsked only read the state.
        Prepare = Explicit, Granted = Explicit, DenyPrepare = Implicit, NotAsked = Implicit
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
        UserIsNotUsingPin,
        // Names the shared screens and the PIN service (007) use; aliases share the value of the member they name.
        Yes = IsUsed, True = IsUsed, False = IsNotUsed, UnForeseenError = 100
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
        UserDoesntUsePin,
        // Names the settings screen (007) reads; aliases share the value of the member they name.
        Cancel = Cancelled, NotLoggedIn = NoUserLogedIn, UnknownOrUnhandledServerError = UnknownError, RequestError = SavingError, PinsNotEqual = ErrorMissmatch,
        PinInvalid = 100,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        PinIsNull,
        AlreadyUsed,
        AuthenticationCancled,
        AuthenticationFailed,
        Cancled = Cancelled,
        UnForeseenError = UnknownError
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
        Location,
        // The phone-call permission the Cibo check-in (014) asks for.
        Callphone,
        // Names the settings screen (007) uses; aliases share the value of the member they name.
        LocationPrecise = GpsPrecise, Notification = Notifications,
        // The permission dialog (007 CommonInitialization) tells these apart from Location.
        FineLocation = GpsPrecise, CoarseLocation = Gps, LocationWhenInUse = 100,
        // Names the Android permission helper (012) uses; aliases share the value of the member they name.
        AccessCoarseLocation = Gps,
        AccessFineLocation = GpsPrecise,
        PostNotifications = Notifications,
        WriteCalendar = Calendar,
        // Name the brand's tariff point map (005) checks the location permission by, as its base screen asks for Location.
        LOCATION_ACCESS_GPS = Location
    }

    /// <summary>
    /// Abort means the dialog was dismissed without a choice.
    /// </summary>
    public enum PermissionDialogResult
    {
        Allow,
        Deny,
        Abort,
        // Names the shared screens (007) use; aliases share the value of the member they name.
        Accepted = Allow, Close = Abort,
        // Names the Android permission helper (012) uses: no dialog shown goes on as Allow, and a
        // dialog cancelled anyway is Abort.
        None = Allow,
        CancelAnyway = Abort
    }
}
