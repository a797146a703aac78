namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Zero means the method was expired; otherwise the method was unknown or already inactive.
    /// </summary>
    public enum ExpirePayMethodError
    {
        /// <summary>
        /// Success
        /// </summary>
        NoError = 0,

        /// <summary>
        /// Unknown Pm PayId
        /// </summary>
        ReferenceNotFound = 1,

        /// <summary>
        /// Payment Method is already deactivated
        /// </summary>
        PayMethodAlreadyDeactivated = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        NoPayMethodChange = 100, ServiceNotAvailable
    }
}
