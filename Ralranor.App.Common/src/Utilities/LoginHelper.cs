/*
 * Provides login support. It hands out a login view model set up with a callback, and makes sure
 * the web API session has usable credentials, opening the login and registration dialog when it
 * does not.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public class LoginHelper : ILoginHelper
    {
        private readonly IVasWebApi _webApi;
        private readonly ICoreApp _coreApp;

        public LoginHelper(ICoreApp coreApp, IVasWebApi webApi)
        {
            _coreApp = coreApp;
            _webApi = webApi;
        }

        /// <summary>
        /// The view model is resolved from the core app and set up with the callback and an
        /// optional prefilled mail address before it is returned.
        /// </summary>
        public IViewModel GetLoginViewModel(System.Func<Task> loginAction, string mailAddress = null)
        {
            var loginViewModel = _coreApp.GetService<ILoginViewModel>();
            loginViewModel.Setup(loginAction, mailAddress);

            return loginViewModel;
        }

        /// <summary>
        /// Item1 is true when the user counts as logged in. Item2 is true when the login dialog had
        /// to be shown.
        /// </summary>
        public async Task<(bool, bool)> EnsureLogin()
        {
            var ret = (false, false);

            // The dialog is needed when credentials are missing, the email is blank, or both the
            // password and the token are blank. Having either a password or a token is enough.
            if (_webApi?.Session?.Credentials == null || (string.IsNullOrWhiteSpace(_webApi?.Session?.Credentials?.Email) || (string.IsNullOrWhiteSpace(_webApi?.Session?.Credentials?.Password) && string.IsNullOrWhiteSpace(_webApi?.Session?.Credentials?.Token))))
            {
                var loginPopup = _coreApp.GetService<ILoginRegistrationViewModel>();
                loginPopup.Setup(true);

                await _coreApp.GetService<IPresenter>().PresentDialogAsync(loginPopup);
                ret.Item2 = true;
                // After the dialog, success is judged only by a non-null LoginData token, not by
                // the credentials checked above.
                ret.Item1 = _webApi?.Session?.LoginData?.Token != null;
            }
            else
            {
                ret.Item1 = true;
                ret.Item2 = false;
            }

            return ret;
        }
    }
}
