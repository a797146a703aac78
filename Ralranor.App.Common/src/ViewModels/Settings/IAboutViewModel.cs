/*
 * Declares an about screen contract with a version string and a command with its test automation
 * id, on top of the menu and back navigation contracts.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface IAboutViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        string Version { get; }

        string TargetSystemSecretClickTestAutomationId { get; }

        ICommand TargetSystemSecretClick { get; }
    }
}
