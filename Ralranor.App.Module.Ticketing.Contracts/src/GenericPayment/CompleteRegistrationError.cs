namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    /// <summary>
    /// Zero means the payment method registration finished and the method was created.
    /// </summary>
    public enum CompleteRegistrationError
    {
        NoError = 0,
        MissingParameters = 1,
        PayMethodCreationError = 2,
        InternalServerError = 3,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        CompleteRegistrationDataInvalid = 100
    }
}
