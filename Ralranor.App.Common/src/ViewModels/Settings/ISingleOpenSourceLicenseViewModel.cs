/*
 * Declares a screen contract that shows one license, held as a settable styled license menu item,
 * with menu and back navigation.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface ISingleOpenSourceLicenseViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        StyledLicenseMenuItem Item { get; set; }
    }
}
