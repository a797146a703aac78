using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Contract for the settings screen; each app decides its items.
    /// </summary>
    public interface ISettingsViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
    }
}
