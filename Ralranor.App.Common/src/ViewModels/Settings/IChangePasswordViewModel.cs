using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    /// <summary>
    /// Contract for the screen that changes the account password.
    /// </summary>
    public interface IChangePasswordViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
    }
}
