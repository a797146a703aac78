using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Dordalio.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Dordalio.Utilities
{
    public class DordalioLoginHelper : ILoginHelper
    {
        protected IAppContext App { get; }
        protected IVasWebApi WebApi { get; }

        public DordalioLoginHelper(IAppContext app, IVasWebApi webApi)
        {
            App = app;
            WebApi = webApi;
        }

        /// <summary>
        /// The mail address is accepted for the interface but not passed on; the view model gets
        /// only the app and the login action.
        /// </summary>
        public virtual IViewModel GetLoginViewModel(Func<Task> loginAction, string mailAddress = null)
        {
            return new DordalioLoginViewModel(App, loginAction);
        }

        /// <summary>
        /// If login data is not available the login viewmodel is presented and login is initiated if possible.
        /// Returns a flag whether login is available and a flag whether login has been initiated
        /// </summary>
        public async Task<(bool, bool)> EnsureLogin()
        {
            // Login counts as missing when there are no credentials, no email, or neither a
            // password nor a token; a token alone is enough to skip the dialog.
            if (WebApi?.Session?.Credentials == null ||
                string.IsNullOrWhiteSpace(WebApi?.Session?.Credentials?.Email) ||
                (string.IsNullOrWhiteSpace(WebApi?.Session?.Credentials?.Password) && string.IsNullOrWhiteSpace(WebApi?.Session?.Credentials?.Token)))
            {
                await App.Presenter.PresentDialogAsync(GetLoginRegistrationViewModel());
                // The first flag reflects the session state after the dialog closes, so a
                // dismissed dialog yields (false, true); the second is always true on this path.
                return (WebApi?.Session?.LoginData?.Token != null, true);
            }
            return (true, false);
        }

        private ViewModel GetLoginRegistrationViewModel()
        {
            return new DordalioLoginRegistrationViewModel(App, true); 
        }
    }
}
