/*
 * Help screen view model contract that joins view model, property-change notification and back
 * navigation, and exposes mail and chat commands with their titles, header and detail text
 * resources, images and chat button colors.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using System.ComponentModel;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaHelpViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        ButtonColorsModel ChatButtonColors { get; }
        ICommand MailCommand { get; }
        ICommand ChatCommand { get; }
        ITextResource Header { get; }
        ITextResource DetailText { get; }
        ITextResource ChatButtonTitle { get; }
        ITextResource MailButtonTitle { get; }
        ITextResource MailDescriptionText { get; }
        IImage BackgroundImage { get; }
        IImage MailArrow { get; }
        /// <summary>
        /// String ids for finding the two buttons in automated UI tests.
        /// </summary>
        string ChatTestAutomationId { get; }
        string MailTestAutomationId { get; }
    }
}
