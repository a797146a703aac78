/*
 * Declares a registration screen contract. Setup takes an optional Task-returning callback that is
 * null by default, and IsRegistrationSuccessful exposes the outcome read-only.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface IRegistrationViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        bool IsRegistrationSuccessful { get; }

        void Setup(Func<Task> registrationSuccessfulAction = null);
    }
}
