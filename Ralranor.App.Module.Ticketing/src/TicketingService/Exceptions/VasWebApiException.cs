using System;

namespace Ralranor.App.Module.Ticketing.TicketingService.Exceptions
{
    /// <summary>
    /// A back-end error answer turned into an exception; ErrorCode is the web API's error code.
    /// </summary>
    public class VasWebApiException : Exception
    {
        public VasWebApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
