using Ralranor.App.Common;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Dordalio.ViewModels;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Supplies the profile and address view model factories and the localized save messages used
    /// when a user edits their profile or addresses.
    /// </summary>
    public class DordalioUserServiceConfig : UserServiceConfig
    {
        private readonly IAppContext _app;

        public DordalioUserServiceConfig(IAppContext app) 
        {
            _app = app;

            // The factories are bound to private methods so every created view model gets this
            // instance's app context.
            CreateProfileViewModel = CreateProfileVm;
            CreateAddressViewModel = CreateAddressVm;

            ProfileUpdateProgressText = app.GetResString(Text.TT_MYPROFILE_SAVE_PROGRESS);
            ProfileChangesSavedSuccessFullText = app.GetResString(Text.TT_MYPROFILE_SAVE_SUCCESS);
            ProfileChangesSavingErrorText = app.GetResString(Text.TT_MYPROFILE_SAVE_ERROR);
            AddressChangesSavedSuccessfullText = app.GetResString(Text.TT_MY_PROFILE_ADDRESS_SAVE_SUCCESS);
            AddressChangesSavingErrorText = app.GetResString(Text.TT_MY_PROFILE_ADDRESS_SAVE_ERROR);
            NoChangesMadeText = app.GetResString(Text.TT_MYPROFILE_SAVE_NO_CHNGS);
        }

        private IProfileViewModel CreateProfileVm(IUser user, MyProfileInitializationRoute route = MyProfileInitializationRoute.Default)
        {
            return new DordalioMyProfileViewModel(_app, user, route);
        }

        private IAddressViewModel CreateAddressVm(IAddress address = null)
        {
            // A null address is passed on as is, so the same factory serves both adding and
            // editing an address.
            return new AddressViewModel(_app, address, null);
        }
    }
}
