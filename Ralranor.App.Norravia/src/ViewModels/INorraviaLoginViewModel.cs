/*
 * Login contract whose ExecuteLoginAsync takes credentials plus optional PIN-reset and
 * app-clip-upgrade flags, both defaulting to false.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaLoginViewModel : IMenuViewModel, ILoginViewModel
    {
        Task ExecuteLoginAsync(ICredentials credentials, bool resetPin = false, bool isAppClipUpgrade = false);
    }
}
