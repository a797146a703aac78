namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Status codes of the pin authentication
    /// </summary>
    public enum AuthenticateWithPinCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
        /// <summary>
        /// Cancelled
        /// </summary>
        Cancelled,
        /// <summary>
        /// No pin available
        /// </summary>
        NoPinAvailable,
        /// <summary>
        /// Pin is not used
        /// </summary>
        IsNotUsed,
        /// <summary>
        /// No user available
        /// </summary>
        ErrorNoUser,
        /// <summary>
        /// Unknown error
        /// </summary>
        UnknownError,
        DevelopError,
        FailedWrongPin,
        NotAuthenticated,
        SuccessRequestedTimextenderFallback,
        AuthenticationFailed,
        // Names the PIN services (007, 011) answer with; aliases share the value of the member they name.
        Successful = Success, NoPinSet = NoPinAvailable, NoUserLogedIn = ErrorNoUser, UserDoesntUsePin = IsNotUsed,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        PinIsNull = NoPinAvailable,
        PinIsNotUsed = IsNotUsed,
        Canceled = Cancelled,
        UnForeseenError = UnknownError,
        // Names the access control (011) reads: a user who uses no PIN is let through as its fallback
        // success (no PIN is asked of a user who has set none), an unknown error denies access.
        SuccessSyncFallback = IsNotUsed, Error = UnknownError
    }

    /// <summary>
    /// Status codes of the internal pin change
    /// </summary>
    public enum ChangePinInternalCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
        /// <summary>
        /// Error while saving
        /// </summary>
        SavingError,
        /// <summary>
        /// No user available
        /// </summary>
        ErrorNoUser,
        /// <summary>
        /// No pin available
        /// </summary>
        NoPinAvailable,
        DoesntExist,
        NoUserLogedIn,
        SavingFailed,
        Successful,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        CouldNotUpdateUser,
        EntryWasNull,
        UserMailWasNull
    }

    /// <summary>
    /// Status codes of the pin usage state change
    /// </summary>
    public enum ChangePinUsageStateCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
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
        DevelopError,
        NoUserLogedIn,
        NotAuthenticated,
        Successful,
        TechnicalError,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        AuthenticationFailed,
        UserMailWasNull,
        Cancled = Cancelled,
        UnForeseenError = UnknownError
    }

    /// <summary>
    /// Status codes of the pin deletion
    /// </summary>
    public enum DeletePinCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
        /// <summary>
        /// Error while saving
        /// </summary>
        SavingError,
        /// <summary>
        /// No user available
        /// </summary>
        ErrorNoUser,
        NoUserLogedIn,
        Successful,
        TechnicalError,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        CouldNotSetEntry,
        UnforeseenError
    }

    /// <summary>
    /// Status codes of the current pin request
    /// </summary>
    public enum GetCurrentPinCodes
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,
        /// <summary>
        /// No pin available
        /// </summary>
        NoPinAvailable,
        /// <summary>
        /// No user available
        /// </summary>
        ErrorNoUser,
        NoPinSet,
        NoUserLogedIn,
        Successful,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        UnFoundUser,
        UnForeseenError
    }
}
