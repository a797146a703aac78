/*
 * Declares a menu screen contract that holds a settable password and a settable cancelled flag,
 * with back navigation.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface IBaseResetPinViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        string Password { get; set; }

        bool IsCancelled { get; set; }
    }
}
