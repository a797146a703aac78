namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Zero means the prepaid account was topped up.
    /// </summary>
    public enum TopUpPrepaidError
    {
        /// <summary>
        /// Success
        /// </summary>
        NoError = 0,

        /// <summary>
        /// User Cancelled
        /// </summary>
        UserCancelled = 1,

        /// <summary>
        /// No Browser
        /// </summary>
        NoBrowserFound = 2,

        /// <summary>
        /// Invalid pay method
        /// </summary>
        InvalidPayMethod = 3,

        /// <summary>
        /// Invalid pay method strategy
        /// </summary>
        InvalidPayMethodStrategy = 4,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        AdyenComponent = 100, ServiceNotAvailable, ToUpNotAllowed
    }
}
