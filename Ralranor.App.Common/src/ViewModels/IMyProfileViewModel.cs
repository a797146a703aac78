/*
 * Contract for the profile screen, which Setup fills with initial user data and a route naming the
 * path that opened it. The enums for the account view state and for that route are declared here
 * too.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.Module.Ticketing.Contracts.User;
    using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;

    public interface IMyProfileViewModel : IMenuViewModel
    {
        IUser InitialUserData { get; }

        MyProfileInitializationRoute Route { get; }

        VisibilityState SaveButtonVisibility { get; }

        ICommand SaveCommand { get; }

        string SaveCommandTestAutomationId { get; }

        string SaveLabel { get; }

        User User { get; }

        /// <summary>
        /// When route is omitted it is MyApp.
        /// </summary>
        void Setup(IUser initialUserData, MyProfileInitializationRoute route = MyProfileInitializationRoute.MyApp);
    }

    public enum MyAppViewState
    {
        NotLoggedIn,
        LoggedIn,
        LoggedInPseudonymous,
        AccountToUpgrade,
    }

    /// <summary>
    /// Each ...Route member is an alias holding the same value as a short member; for example,
    /// BirthDateRoute equals BirthDate, which is 1. The two names therefore compare equal, and
    /// using both as switch labels is a duplicate case error.
    /// </summary>
    public enum MyProfileInitializationRoute
    {
        MyApp,
        BirthDate,
        SocialPass,
        ApprenticeCard,

        DefaultRoute = MyApp,
        BirthDateRoute = BirthDate,
        SocialPassNumberRoute = SocialPass,
        ApprenticeCardNumberRoute = ApprenticeCard,
    }
}
