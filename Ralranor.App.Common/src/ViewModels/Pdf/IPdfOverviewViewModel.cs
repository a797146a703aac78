using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Pdf
{
    /// <summary>
    /// Contract for the overview of the PDF documents.
    /// </summary>
    public interface IPdfOverviewViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
    }
}
