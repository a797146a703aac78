/*
 * Contract for the wallet tab. Tickets come as an IDataSource of MonitoredObject, and visibility
 * states cover the ticket list, the empty message, the refresh spinner, the credentials prompt and
 * the history button. Commands cover login, register, opening a ticket full screen, refresh and
 * history. The async methods jump to a ticket, notify or refresh the ticket store, and update user
 * notifications, while TicketsChanged is a plain event. IGroupedWalletViewModel extends this
 * contract.
 */
namespace Ralranor.App.Common.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.BaseClasses;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Contracts;

    public interface IWalletViewModel : IViewModel
    {
        event EventHandler TicketsChanged;

        /// <summary>
        /// Settable flag for placing the bundle trip tickets button at the top.
        /// </summary>
        bool BundleTripTicketsButtonAtTheTop { get; set; }

        int ItemPosition { get; }

        /// <summary>
        /// Settable, so the view can record that the user has scrolled.
        /// </summary>
        bool UserDidScrolled { get; set; }

        bool Updating { get; }

        StyledButtonMenuItem BundleTicketButton { get; }

        IImage BackgroundImage { get; }

        IImage TicketHistoryIcon { get; }

        IImage TabIconResourceActive { get; }

        IImage TabIconResourceInactive { get; }

        /// <summary>
        /// Gets a value indicating whether we show the History Button or not.
        /// </summary>
        VisibilityState HistoryButtonVisibility { get; }

        /// <summary>
        /// A VisibilityState rather than a bool, like the other visibility members here.
        /// </summary>
        VisibilityState IsRefreshInProgress { get; }

        VisibilityState NoTicketsVisibility { get; }

        VisibilityState CredentialsInputVisibility { get; }

        VisibilityState TicketsVisibility { get; }

        string NoActiveTickets { get; }

        string LoginButtonLabel { get; }

        string RegisterButtonLabel { get; }

        string LoginButtonAutomationID { get; }

        string RegisterButtonAutomationID { get; }

        string TicketHistoryButtonTestAutomatedTestId { get; }

        ButtonColorsModel LoginButtonColors { get; }

        ButtonColorsModel RegisterButtonColors { get; }

        ICommand RegisterCommand { get; }

        ICommand LoginCommand { get; }

        ICommand OpenTicketFullscreenCommand { get; }

        ICommand RefreshCommand { get; }

        ICommand TicketHistoryCommand { get; }

        /// <summary>
        /// Gets the color of the spinner.
        /// </summary>
        IColor SpinnerColor { get; }

        /// <summary>
        /// Gets the color of the History Button.
        /// </summary>
        IColor HistoryButtonColor { get; }

        IColor ImageColor { get; }

        IColor ImageLabelColor { get; }

        /// <summary>
        /// Gets wallet tickets.
        /// </summary>
        IDataSource<MonitoredObject> Tickets { get; }

        ITextResource TabText { get; }

        /// <summary>
        /// isNewPurchase is false when not passed.
        /// </summary>
        Task JumpToTicket(string ticketId, bool isNewPurchase = false);

        Task NotifyChangeTicketStoreAsync();

        Task RefreshTicketStoreAsync();

        Task UpdateUserNotificationsAsync();

        /// <summary>
        /// The same session hook appears on ITicketHistoryViewModel.
        /// </summary>
        void OnSessionChanged();
    }
}
