namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    /// <summary>
    /// MissingPaymentProvider means no provider is configured for the requested method.
    /// </summary>
    public enum StartRegistrationError
    {
        NoError = 0,
        MissingParameters = 1,
        InternalServerError = 2,
        MissingPaymentProvider = 3,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        ParameterMissing = MissingParameters, GenericPaymentProviderNotInitialized = MissingPaymentProvider, ParameterInvalid = 100
    }
}
