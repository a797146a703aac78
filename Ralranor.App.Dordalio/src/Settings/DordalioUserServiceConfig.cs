/*
 * Fills the inherited message properties of the user service configuration with Text constants at
 * construction, so each one is set before any caller reads the object.
 */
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
    /// Supplies the localized save messages used when a user edits their profile or addresses; the
    /// profile screen is the registered IMyProfileViewModel (DordalioMyProfileViewModel).
    /// </summary>
    public class DordalioUserServiceConfig : UserServiceConfig
    {
        private readonly IAppContext _app;

        public DordalioUserServiceConfig(IAppContext app) 
        {
            _app = app;

            ProfileUpdateProgressText = Text.TT_MYPROFILE_SAVE_PROGRESS;
            ProfileChangesSavedSuccessFullText = Text.TT_MYPROFILE_SAVE_SUCCESS;
            ProfileChangesSavingErrorText = Text.TT_MYPROFILE_SAVE_ERROR;
            // Address saving gets only success and error texts; no separate progress or no-change
            // text is set for it here, unlike the profile texts above and below.
            AddressChangesSavedSuccessfullText = Text.TT_MY_PROFILE_ADDRESS_SAVE_SUCCESS;
            AddressChangesSavingErrorText = Text.TT_MY_PROFILE_ADDRESS_SAVE_ERROR;
            NoChangesMadeText = Text.TT_MYPROFILE_SAVE_NO_CHNGS;
        }
    }
}
