using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Module.TicketingApp.Contracts.User
{
    /// <summary>
    /// The app's user storage: the pseudonymous user kept on the device, or the session's user.
    /// </summary>
    public interface IUserStorage
    {
        Task SavePseudonymousUser(IUser user);

        Task<IUser> GetUserAsync();
    }
}
