/*
 * Contract for user-account operations: opening the profile, saving profile and address data,
 * creating or editing an address through a dialog, and deleting the account, optionally after
 * checking for active tickets.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Common.AuslagernTicketingModul
{
    public interface IUserService
    {
        Task OpenProfile(MyProfileInitializationRoute route = MyProfileInitializationRoute.MyApp);

        Task<bool> SaveProfile(IUser user);

        Task<bool> SaveAddress(IAddress address);

        Task<bool> CreateNewAddressWithUserInteraction(bool closeOnSave = false);

        Task<bool> EditAdressWithUserInteraction(IAddress addressToChange, bool closeOnSave = false);

        Task DeleteAccount(bool checkForActiveTickets = false);
    }
}
