/*
 * Declares a screen contract offering login and registration, configured through Setup. Setup
 * takes a back button flag that defaults to true and an optional Task-returning callback that
 * defaults to null. Both values are also exposed as settable properties.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface ILoginRegistrationViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        bool IsBackButtonActive { get; set; }

        ButtonColorsModel LoginButtonColors { get; }

        ButtonColorsModel RegisterButtonColors { get; }

        Func<Task> LoginFinished { get; set; }

        void Setup(bool isBackButtonActive = true, Func<Task> loginFinished = null);
    }
}
