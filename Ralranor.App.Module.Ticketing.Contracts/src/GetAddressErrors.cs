namespace Ralranor.App.Module.Ticketing.Contracts
{
    public enum GetAddressErrors
    {
        /// <summary>
        /// NoError is the zero value, so a default instance reports no error.
        /// </summary>
        NoError,
        InvalidAddressType,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        CantGetAddresses = 100
    }
}
