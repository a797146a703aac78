using System.Threading.Tasks;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account
{
    /// <summary>
    /// Ends the current session.
    /// </summary>
    public interface ILogoutStrategy
    {
        /// <summary>
        /// Performs a logout.
        /// </summary>
        /// <returns>Returns nothing.</returns>
        Task Logout();
    }
}
