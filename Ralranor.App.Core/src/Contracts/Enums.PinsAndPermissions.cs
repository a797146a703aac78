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
        RestoreOsPermissionSettings,
        Manual,
        IsUserAction,
        Automatic,
        // Names that only read the state, without asking: the location provider's status check (011), the
        // location taken at start from what is at hand (007), the station search's current location and a
        // refill of the start station (007).
        Background = Implicit, FromCache = Implicit, CurrentState = Implicit, Undefined = Implicit,
        // Name the location provider (011) tells a request the user made by.
        Open = Explicit,
        // Names the settings screen (007) uses: Request reads the state its warning items are shown by (as
        // Dordalio's settings read it with NotAsked), Show asks or opens the system settings.
        Request = Implicit, Show = RestoreOsPermissionSettings,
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
        // Names the PIN service and the access control (011) use; aliases share the value of the member they name.
        AlreadyUsed = IsUsed, Used = IsUsed, UserIsNotUsingPin = IsNotUsed, NoUserLogedIn = ErrorNoUser,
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
        NotLoggedInSoNoSync,
        PinUsageChangeFailed,
        // Names the PIN service and the access control (011) use; aliases share the value of the member they name.
        SuccessSaved = Success, Successful = Success, SavingFailed = SavingError, NoUserLogedIn = ErrorNoUser, NoPinSet = NoPinAvailable,
        UserDoesntUsePin = IsNotUsed,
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
        // The permission dialog (007 CommonInitialization) tells this apart from Location.
        CoarseLocation,
        // The phone-call permission the Cibo check-in (014) asks for.
        Callphone,
        // The location permission the shared screens (007) ask for: Android's coarse location, with fine asked alongside.
        Location = Gps,
        // Names the settings screen (007) uses; aliases share the value of the member they name.
        LocationPrecise = GpsPrecise, Notification = Notifications,
        // The permission dialog (007 CommonInitialization) tells these apart from Location.
        FineLocation = GpsPrecise, LocationWhenInUse = 100,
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
