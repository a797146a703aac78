/*
 * Asynchronous user storage: saves and loads a user, and reads and writes local-only user data
 * through a separate pair of methods.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public interface IUserStorage
    {
        Task SavePseudonymousUser(IUser user);
        Task<IUser> GetUserAsync();
        Task<LocalOnlyUserData> GetLocalOnlyUserDataAsync();
        Task SetLocalOnlyUserDataAsync(LocalOnlyUserData data);
    }
}
