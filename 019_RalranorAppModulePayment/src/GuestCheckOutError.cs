namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Outcome of starting a guest checkout; Aborted is separate from failures.
    /// </summary>
    public enum GuestCheckOutError
    {
        NoError,
        Aborted,
        NoInternet,
        UnknownError,
        PaymentProviderNotSupported,
        // Name the checkout helpers of the shared app (007 ZCheckOutStuff) use for an unfinished checkout.
        CheckOutIncomplete,
        // Names the Google Pay app provider (024) uses.
        CheckOutFailure, NotAvailable,
        // Name the guest checkout of the shared app (007) sets; it shares the value of UnknownError.
        Generic = UnknownError,
        // Names the checkout helpers of the shared app (007 ZCheckOutStuff) use; aliases share the value of the member they name.
        None = NoError,
        NoInternetConnection = NoInternet,
        NoNetwork = NoInternet,
        OtherReasion = UnknownError,
        // Name the brand's account check-out (005) sets when the login check did not end logged in and verified.
        LoginCheckFailed = CheckOutFailure,
        // Name the Dordalio check-out types (038) set; alias of UnknownError.
        Unknown = UnknownError
    }
}
