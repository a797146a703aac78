/*
 * Declares factory delegates that build profile and address view models from user or address data.
 */
namespace Ralranor.App.Common.AuslagernTicketingModul
{
    using Ralranor.App.Common.ViewModels;
    using Ralranor.App.Module.Ticketing.Contracts.User;
    using MyProfileInitializationRoute = ViewModels.MyProfileInitializationRoute;

    /// <summary>
    /// Callers that omit the route get MyProfileInitializationRoute.MyApp.
    /// </summary>
    public delegate IProfileViewModel CreateProfileVm(IUser user, MyProfileInitializationRoute route = MyProfileInitializationRoute.MyApp);

    public delegate IAddressViewModel CreateAddressVm(IAddress address = null);
}
