namespace Ralranor.App.Module.Payment
{
    
    /// <summary>
    /// Result of a top-up; Canceled covers the user stopping it.
    /// </summary>
    public enum TopUpError
    {
        NoError,
        Canceled,
        NoBrowserFound,
        TimeOut,
        ConnectionLoss,
        UnknownError,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Success = NoError, NoConnection = ConnectionLoss, InteralServerError = 100, InvalidModel, TooLittleCredit,
        // Names the LogPay app provider (028) uses; aliases share the value of the member they name.
        None = NoError, BrowserError = NoBrowserFound
    }

}
