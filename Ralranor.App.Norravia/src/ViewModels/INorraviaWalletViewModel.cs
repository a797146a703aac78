/*
 * Wallet view model contract adding a visibility state for the registration button.
 */
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaWalletViewModel : IWalletViewModel
    {
        VisibilityState RegistrationButtonVisibility { get; }
    }
}
