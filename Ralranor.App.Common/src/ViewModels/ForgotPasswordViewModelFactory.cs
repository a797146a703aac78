/*
 * Builds the forgot-password view model from the service container and fills its texts from the
 * resource cache: the profile text as title, the change-password text as header, and the
 * request-new-password info passed to Setup.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.ViewModels
{
    public class ForgotPasswordViewModelFactory : IForgotPasswordViewModelFactory
    {
        public virtual IForgotPasswordViewModel Create(ICoreApp coreApp)
        {
            var resourceCache = coreApp.GetService<IResourcesCacheService>();

            var changePasswordTitle = resourceCache.GetResString(Text.CHANGE_PASSWORD);
            var menuTitle = resourceCache.GetResString(Text.MY_PROFILE);
            var forgotPasswordVm = coreApp.GetService<IForgotPasswordViewModel>();

            forgotPasswordVm.Title = menuTitle;
            forgotPasswordVm.Header = changePasswordTitle;
            // The second argument is passed as null; Create is virtual, so a subclass can set up
            // the view model differently.
            forgotPasswordVm.Setup(resourceCache.GetResString(Text.REQUEST_NEW_PASSWORD_INFO), null);

            return forgotPasswordVm;
        }
    }
}
