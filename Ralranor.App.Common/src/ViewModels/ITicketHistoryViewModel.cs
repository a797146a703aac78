namespace Ralranor.App.Common.ViewModels
{
    using System;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Ticket history list, with search, refresh and delete.
    /// </summary>
    public interface ITicketHistoryViewModel : IMenuViewModel
    {
        /// <summary>
        /// Gets the image on the top right hand side.
        /// </summary>
        IImage CurrentTopRightImage { get; }

        /// <summary>
        /// Gets the image to be used for the search image on the top right hand side.
        /// </summary>
        IImage SearchImage { get; }

        /// <summary>
        /// Gets the image to be used for deleting tickets.
        /// </summary>
        IImage DeleteImage { get; }

        IImage BackgroundImage { get; }

        /// <summary>
        /// Gets the color of the top right image.
        /// </summary>
        IColor CurrentTopRightImageColor { get; }

        /// <summary>
        /// Gets the color of the image label.
        /// </summary>
        IColor ImageLabelColor { get; }

        /// <summary>
        /// Gets a value indicating whether the search is in search mode.
        /// </summary>
        bool IsSearchModeActive { get; }

        /// <summary>
        /// Tells whether a refresh may be started.
        /// </summary>
        bool IsRefreshAvailable { get; }

        /// <summary>
        /// A visibility rather than a bool, so it can bind straight to the spinner.
        /// </summary>
        VisibilityState IsRefreshInProgress { get; }

        VisibilityState NoTicketsVisibility { get; }

        /// <summary>
        /// Gets the hint for the search field.
        /// </summary>
        ITextResource SearchHint { get; }

        /// <summary>
        /// The text the history list is searched by.
        /// </summary>
        string SearchText { get; set; }

        /// <summary>
        /// Already formatted as text for display.
        /// </summary>
        string TicketCount { get; }

        string NoActiveTickets { get; }

        public IUITestAutomationId SearchEditTextButtonTestAutomatedTestId { get; }

        /// <summary>
        /// Gets the search control button colors.
        /// </summary>
        SimpleTextInputColorsModel SearchEditTextColors { get; }

        /// <summary>
        /// Gets the command to refresh the tickets.
        /// </summary>
        ICommand RefreshCommand { get; }

        /// <summary>
        /// Gets the command to select a ticket.
        /// </summary>
        ICommand SelectTicketCommand { get; }

        /// <summary>
        /// Gets the command of the top right button.
        /// </summary>
        ICommand TopRightButtonCommand { get; }

        /// <summary>
        /// Called with the view model the user moves to.
        /// </summary>
        Action<ViewModel> NavigationDidUpdate { get; set; }

        /// <summary>
        /// Reloads the history when the login session changes.
        /// </summary>
        void OnSessionChanged();
    }
}
