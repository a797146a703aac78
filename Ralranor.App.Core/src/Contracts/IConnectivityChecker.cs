using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface IConnectivityChecker
    {
        /// <summary>
        /// GoodConnection is the only value that means the connection is usable.
        /// </summary>
        Task<ConnectivityError> CheckConnectionAsync();
    }

    public enum ConnectivityError
    {
        GoodConnection,
        BadConnection,
        NoConnection,
        NoConnectivityError = GoodConnection, NoConnectionToVasApi = BadConnection,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        NoAvailableConnection = NoConnection,
        // Names the ticketing service (034 TicketingService/) uses.
        NoInternet = NoConnection, NoConnectionAvailable = NoConnection,
        // The check could not tell; the wallet (007) still tries its update then.
        Unknown,
        // Names the shared screens (007) use.
        None = GoodConnection, NONE = GoodConnection, NOError = GoodConnection, NoError = GoodConnection, Ok = GoodConnection, Success = GoodConnection,
        Bad = BadConnection, BadInternetConnection = BadConnection,
        DeviceOffline = NoConnection, DnsLookupFailed = NoConnection, InternetDown = NoConnection, NoNetwork = NoConnection,
        // Names the brand's login, registration and map screens (005) compare with.
        CONNECTED_BUT_SERVICE_UNAVAILABLE = BadConnection,
        NoInternetConnection = NoConnection,
        OFFLINE = NoConnection,
        // Name the Dordalio connection check (038) shows as a bad connection.
        RateLimit = BadConnection
    }
}
