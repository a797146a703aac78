namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Zero means the cached value is current and can be used as is.
    /// </summary>
    public enum RetrievalError
    {
        NoError = 0,
        NotYetCached = 1,

        /// <summary>
        /// Contrary to NotYetCached, there is already one version avaialble but we don't know whether there is a newer one available over network without including it
        /// </summary>
        NotUpToDate = 2,
        /// <summary>
        /// Obsolete means the cached version must not be used any more.
        /// </summary>
        Obsolete = 3,
        Expired, NoData, NoOrdersCached, None = NoError,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Success = NoError, Undefined = 100, Warning
    }
}
