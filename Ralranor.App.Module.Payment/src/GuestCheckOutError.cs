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
        // Name the guest checkout of the shared app (007) sets; it shares the value of UnknownError.
        Generic = UnknownError,
        // Names the checkout helpers of the shared app (007 ZCheckOutStuff) use; aliases share the value of the member they name.
        // Their check-out switch has a case for each of the four members, CheckOutIncomplete standing for UnknownError.
        None = NoError,
        NoInternetConnection = NoInternet,
        NoNetwork = NoInternet,
        OtherReasion = UnknownError,
        CheckOutIncomplete = UnknownError,
        // Failures named by the Google Pay providers (023, 024); each is one of UnknownError.
        PaymentProviderNotSupported = UnknownError,
        CheckOutFailure = UnknownError,
        NotAvailable = UnknownError,
        // Name the brand's account check-out (005) sets when the login check did not end logged in and verified.
        LoginCheckFailed = CheckOutFailure,
        // Name the Braintree provider (020) answers a guest registration with no pay-method parameters; alias of UnknownError.
        NoPaymentMethodParams = UnknownError,
        // Name the Dordalio check-out types (038) set; alias of UnknownError.
        Unknown = UnknownError
    }
}
