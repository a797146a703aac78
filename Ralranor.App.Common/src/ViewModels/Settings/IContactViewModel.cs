/*
 * Declares a contact screen contract with three channels (e-mail, chat and call), each with its
 * own visibility, command, label and button colors, plus a shared description. Only the e-mail
 * channel has an extra enabled flag, kept separate from its visibility.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface IContactViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        ITextResource Description { get; }

        VisibilityState EMailButtonVisibility { get; }

        VisibilityState ChatButtonVisibility { get; }

        VisibilityState CallButtonVisibility { get; }

        ICommand EMailCommand { get;  }

        ICommand ChatCommand { get; }

        ICommand CallCommand { get; }

        ITextResource EMailLabel { get; }

        ITextResource ChatLabel { get; }

        ITextResource CallLabel { get; }

        ButtonColorsModel EMailButtonColors { get; }
        ButtonColorsModel ChatButtonColors { get; }
        ButtonColorsModel CallButtonColors { get; }

        bool IsEmailButtonEnabled { get; }
    }
}
