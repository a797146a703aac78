/*
 * Extends user storage with asynchronous reading and writing of a LocalOnlyUserData object,
 * alongside what IUserStorage already offers.
 */
using Ralranor.App.Module.TicketingApp.Contracts.User;
using System.Threading.Tasks;

namespace Ralranor.App.Module.TicketingApp.TicketingService
{
    public interface ILocalUserStorage : IUserStorage
    {
        Task<LocalOnlyUserData> GetLocalOnlyUserDataAsync();
        Task SetLocalOnlyUserDataAsync(LocalOnlyUserData data);
    }
}
