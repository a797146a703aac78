using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    /// <summary>
    /// Contract for the list of open source licenses.
    /// </summary>
    public interface IOpenSourceLicensesViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
    }
}
