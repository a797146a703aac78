namespace Ralranor.App.Module.Ticketing.Contracts
{
    /// <summary>
    /// Numeric values are part of the contract, so existing members keep their numbers and new ones
    /// take fresh values.
    /// </summary>
    public enum ResendActivationEmailError
    {
        NoError = 0,
        InvalidEmail = 1,
        ActivationFailed = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        InvalidEmailAddress = InvalidEmail, EmailSentOrSendingFailed = 100
    }
}
