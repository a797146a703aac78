/*
 * Menu view model with back navigation, given an e-mail address through Setup.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaGuestCheckOutLoginViewModel : IMenuViewModel, IBackableViewModel
    {
        void Setup(string eMail);
    }
}
