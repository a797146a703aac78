using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Contract for the screen that asks the user to update the app.
    /// </summary>
    public interface IForceAppUpdateViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
    }
}
