namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Errors that can occur while resgistation a pay method.
    /// </summary>
    public enum RegisterPayMethodError
    {
        /// <summary>
        /// WrongParameterType means the parameters class does not match the provider.
        /// </summary>
        NoError,
        TimeOut,
        ConnectionLoss,
        AlreadyExists,
        NoBrowserFound,
        UserCanceled,
        UnknownError,
        ErrorRedirect,
        WrongParameterType,
        LogPaySpecificError,
        // Names the App providers (028, 031) use; aliases share the value of the member they name.
        UnexpectedResult,
        PaymentAuthorizationFailed,
        PaymentTimeOut = TimeOut, PaymentCanceled = UserCanceled, Unknown = UnknownError, BrowserError = NoBrowserFound
    }
}
