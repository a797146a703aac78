namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Status codes of the fingerprint service
    /// </summary>
    public enum FingerPrintControlCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
        /// <summary>
        /// Failed
        /// </summary>
        Failed,
        /// <summary>
        /// Cancelled
        /// </summary>
        Cancelled,
        /// <summary>
        /// No user available
        /// </summary>
        ErrorNoUser,
        /// <summary>
        /// Error while saving
        /// </summary>
        SavingError,
        /// <summary>
        /// Unknown error
        /// </summary>
        UnknownError,
        /// <summary>
        /// Fingerprint is used
        /// </summary>
        IsUsed,
        /// <summary>
        /// Fingerprint is not used
        /// </summary>
        IsNotUsed,
        /// <summary>
        /// Fingerprint is not available
        /// </summary>
        NotAvailable,
        /// <summary>
        /// Fallback was chosen
        /// </summary>
        Fallback,
        /// <summary>
        /// Fingerprint is locked
        /// </summary>
        FingerprintLocked,
        Error,
        ErrorHwUnavailable,
        NoFingerprintsEnrolled,
        NotIsScreenLockRequiredForFingerprint,
        SuccessFingerPrintUserServiceNotUsable,
        // Names the fingerprint service (011) answers with and the access control (011) reads; aliases share
        // the value of the member they name: a fingerprint in use is what the settings screen (007) reads as Success.
        Activated = Success, Succeed = Success, SuccessAccessGranted = Success, CanceledByUser = Cancelled, Deactivated = IsNotUsed,
        DeviceNotSupported = NotAvailable, NoHardwareAvailable = NotAvailable, SaveSettingsFailed = SavingError, SavingFailed = SavingError,
        SensorLockedOut = FingerprintLocked,
        // The access control (011) asks for the PIN where no fingerprint authentication is available:
        // also where the user has not switched the fingerprint on.
        NoAuthenticationAvailable = Deactivated,
        // Names the shared screens and services (007) use; aliases share the value of the member they name.
        Used = Activated, FingerPrintCanceled = CanceledByUser, FingerPrintNotAvailable = DeviceNotSupported, FingerPrintNotInstalled = NoFingerprintsEnrolled,
        TouchIdDeactivatedPerOsSetting = NoAuthenticationAvailable, LockedOut = SensorLockedOut,
        NotCanceledProperly = 100, Retry, InvalidResultError, InvalidCall, ErrorDeleteFingerPrintKeys, FingerPrintUsedAndNotDetected,
        // Name the Android fingerprint prompt (008) answers with when the user backs out of it.
        Aborted = CanceledByUser
    }
}
