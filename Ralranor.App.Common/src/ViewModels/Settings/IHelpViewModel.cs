/*
 * Declares a help screen contract with labels, a description, e-mail and chat visibilities and
 * button colors, an info item command and footer colors. Unlike the contact contract, the e-mail
 * label here is a plain string rather than a text resource, and IsEmailButtonEnabled is settable,
 * so code outside the view model can switch that button.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface IHelpViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        ITextResource ContactSupportLabel { get; }

        ITextResource Description { get; }

        ITextResource FaqLabel { get; }

        VisibilityState EMailButtonVisibility { get; }

        VisibilityState ChatButtonVisibility { get; }

        bool IsEmailButtonEnabled { get; set; }

        ICommand SelectInfoItemCommand { get; }

        ICommand EMailCommand { get; }

        string EMailLabel { get; }

        ButtonColorsModel EMailButtonColors { get; }

        ButtonColorsModel ChatButtonColors { get; }

        IColor FooterColor { get; }

        IColor FooterDividerColor { get; }
    }
}
