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
        NoConnection
    }
}
