/*
 * Extends the ticket history contract with commands to start and end a search, to export and to
 * filter, plus the text resources, search colors and filter image that style those controls;
 * FilterCommand is typed as a concrete class rather than ICommand.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaTicketHistoryViewModel : ITicketHistoryViewModel
    {
        ICommand StartSearchCommand { get; }
        ICommand EndSearchCommand { get; }
        ICommand ExportCommand { get; }
        TicketHistoryFilterCommand FilterCommand { get; }
        ITextResource ExportButtonText { get; }
        ITextResource FilterButtonText { get; }
        IColor SearchImageColor { get; }
        SimpleTextInputColorsModel SearchFieldColors { get; }
        IImage FilterImage { get; }

    }
}
