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
        Activated,
        CanceledByUser,
        Deactivated,
        DeviceNotSupported,
        Error,
        ErrorHwUnavailable,
        NoAuthenticationAvailable,
        NoFingerprintsEnrolled,
        NoHardwareAvailable,
        NotIsScreenLockRequiredForFingerprint,
        SaveSettingsFailed,
        SavingFailed,
        SensorLockedOut,
        Succeed,
        SuccessAccessGranted,
        SuccessFingerPrintUserServiceNotUsable,
        // Names the shared screens and services (007) use; aliases share the value of the member they name.
        Used = Activated, FingerPrintCanceled = CanceledByUser, FingerPrintNotAvailable = DeviceNotSupported, FingerPrintNotInstalled = NoHardwareAvailable,
        TouchIdDeactivatedPerOsSetting = NoAuthenticationAvailable, LockedOut = SensorLockedOut,
        NotCanceledProperly = 100, Retry, InvalidResultError, InvalidCall, ErrorDeleteFingerPrintKeys, FingerPrintUsedAndNotDetected,
        // Name the Android fingerprint prompt (008) answers with when the user backs out of it.
        Aborted = CanceledByUser
    }
}
