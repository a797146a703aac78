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
        NoInternet = NoConnection, NoConnectionAvailable = NoConnection
    }
}
