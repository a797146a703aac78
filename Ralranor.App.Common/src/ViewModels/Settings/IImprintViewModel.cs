using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    /// <summary>
    /// Contract for the imprint screen.
    /// </summary>
    public interface IImprintViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
    }
}
