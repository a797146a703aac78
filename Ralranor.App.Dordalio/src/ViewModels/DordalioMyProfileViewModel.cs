/*
 * Builds the profile screen on top of DefaultMyProfileViewModel, first calling Setup and then
 * choosing the list items by the session's pseudonymous state. A null session or null flag counts
 * as not pseudonymous. In that case the screen shows the name fields, a placeholder and the
 * change-password button, and the billing address button always follows them. The save button is
 * hidden only when IsPseudonymous is exactly true. Example: a null session yields all five items
 * with the save button visible.
 */
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.Commands;

namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioMyProfileViewModel : DefaultMyProfileViewModel
    {
        public DordalioMyProfileViewModel(IAppContext app, IUser initialUserData = null, MyProfileInitializationRoute route = MyProfileInitializationRoute.DefaultRoute)
            : base(app.Resolve<ICoreApp>(), app.Resolve<IUserService>(), app.Resolve<ILocalUserStorage>(), app.Resolve<ITicketingServiceApp>(),
                app.Resolve<InputDataValidation>(), app.Resolve<IGlobalCommands>())
        {
            Setup(initialUserData, route);
            // Header is read after Setup has run.
            Title = Header;
            BillingAddressButton.Colors = ButtonColorsModel.THIRD_ACTION;

            var elements = new ObservableList<MenuItem>();

            if ( (TicketingService?.Session?.IsPseudonymous == null) || (TicketingService.Session.IsPseudonymous == false) )
            {
                elements.Add(FirstNameItem);

                elements.Add(LastNameItem);

                elements.Add(new StyledPlaceholderMenuItem(CoreApp));

                elements.Add(ChangePasswordButton);
            }
            elements.Add(BillingAddressButton);

            MenuItems = new InMemoryDataSource<MenuItem>(elements);

            SaveButtonVisibility = TicketingService?.Session?.IsPseudonymous == true ? VisibilityState.Gone : VisibilityState.Visible;
        }
    }
}
