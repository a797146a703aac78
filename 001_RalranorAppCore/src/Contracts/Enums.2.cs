namespace Ralranor.App.Core.Contracts
{
    public enum SettingProperty
    {
        OrderConfirmation,
        Invoicing,
        AppUpdateInfo
    }

    public enum Platform
    {
        Android,
        Ios
    }

    public enum RequestState
    {
        Explicit,
        Implicit
    }

    /// <summary>
    /// ErrorNoUser is returned when no user is signed in.
    /// </summary>
    public enum IsPinUsedCodes
    {
        IsUsed,
        IsNotUsed,
        ErrorNoUser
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
        UnknownError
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
        GpsAlwaysPrecise
    }

    /// <summary>
    /// Abort means the dialog was dismissed without a choice.
    /// </summary>
    public enum PermissionDialogResult
    {
        Allow,
        Deny,
        Abort
    }
}
