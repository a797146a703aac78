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
        // Names the Google Pay app provider (024) uses.
        CheckOutFailure, NotAvailable
    }
}
