/*
 * Declares a terms update screen contract that adds only a read-only acceptance state to its base
 * contracts.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.TermsUpdate
{
    public interface ITermsUpdateViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        bool AcceptanceState { get; }
    }
}
