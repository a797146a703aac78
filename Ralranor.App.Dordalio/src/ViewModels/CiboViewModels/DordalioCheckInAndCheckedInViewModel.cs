/*
 * Hosts a menu list that switches between a check-in form and a checked-in view, each kept in its
 * own data source, by replacing the contents of one observable list that `MenuItems` wraps. After
 * presentation completes it resolves the PeldaVia service, subscribes to its check-in and
 * check-out events, and picks the starting list from the service's current state. Dismissal undoes
 * those subscriptions and disposes the data sources and the overlay. A check-in event fills the
 * checked-in source. A check-out event resets both sources, returns to the form and may present a
 * result dialog. `UpdateCiboState` keeps the tab icon and title in line with the state.
 */
namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels
{
    using Ralranor.Api.Core.Extensions;
    using Ralranor.Api.Core.Contracts;
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Ralranor.App.Common.Commands;
    using Ralranor.App.Common.Extensions;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Common.ViewModels.TabViewModel;
    using Ralranor.App.Common.ViewModels;
    using Ralranor.App.Core.Architecture.Commands;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Collections;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Contracts.UserInterface;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Extensions;
    using Ralranor.App.Core.Logging;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Storage.DataSources;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.PeldaVia.Contracts;
    using Ralranor.App.PeldaVia.Delegates;
    using Ralranor.App.PeldaVia.Models.EventArguments;
    using Ralranor.App.PeldaVia.Models;
    using Ralranor.App.PeldaVia.Utilities;
    using Ralranor.App.Module.Ticketing.Contracts;
    using Ralranor.App.Dordalio.Models;
    using Ralranor.App.Dordalio.Models.CiboModels;
    using Ralranor.App.Dordalio.Theme;
    using Ralranor.App.Dordalio.Utilities;
    using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays;
    using Ralranor.App.UITest.Shared.Dordalio;
    using Ralranor.TravelEnquiry.Models;

    using Module.Ticketing;

    using Newtonsoft.Json;

    /// <summary>
    /// Provides the DORDALIO CheckIn view model.
    /// </summary>
    public class DordalioCheckInAndCheckedInViewModel : MenuViewModel, ITabBarItemUpdate, ITabViewModel
    {
        /// <summary>
        /// Read from `CoreApp.Current` on every access; the constructor's `app` argument is used
        /// only to resolve the base class's `ICoreApp`.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        #region Members

        /// <summary>
        /// The single list the view binds to; its contents are swapped with `ReplaceAll`, so the
        /// `MenuItems` wrapper created in the constructor stays the same object.
        /// </summary>
        private readonly ObservableList<MenuItem> _menuItems = new ObservableList<MenuItem>();
        /// <summary>
        /// Both data sources live as long as this view model and are reset and refilled between
        /// check-ins rather than recreated.
        /// </summary>
        private readonly DordalioCheckInDataSource _checkInDataSource = new DordalioCheckInDataSource();
        private readonly DordalioCheckedInDataSource _checkedInDataSource = new DordalioCheckedInDataSource();

        /// <summary>
        /// Null until `OnNotifyPresentationCompletedAsync` assigns it.
        /// </summary>
        private IPeldaViaService _peldaViaService;

        /// <summary>
        /// When CheckOut is called from outside this page. There could be additional logic
        /// which needs to be executed before everything gets cleaned up.
        /// </summary>
        public TaskCompletionSource<bool> additionalCheckOutLogic;

        #endregion

        #region Events

        /// <summary>
        /// The UpdateTabBarItem event handler.
        /// </summary>
        public event TabBarItemUpdateEventHandler UpdateTabBarItem;

        #endregion

        #region C'tors

        /// <summary>
        /// Initializes a new instance of the <see cref="DordalioCheckInAndCheckedInViewModel"/> class.
        /// </summary>
        /// <param name="app">The application manager.</param>
        /// <param name="isTabEmbedded">See <see cref="ITabViewModel.IsTabEmbedded"/>.</param>
        public DordalioCheckInAndCheckedInViewModel(IAppContext app, bool isTabEmbedded = true)
            : base(app.Resolve<ICoreApp>())
        {
            // Initial title; `UpdateCiboState` switches it later between the check-in and
            // check-out titles.
            Title = App.GetResString(DordalioText.CIBO_CHECKIN_VIEW_TITLE);
            IsTabEmbedded = isTabEmbedded;

            // Add Back-Button
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Back closes the dialog that presents this view model.
            BackCommand = new AsyncCommand(async() => { await App.Presenter.DismissDialogAsync(this); });

            // Create the login / registration overlay
            LoginRegistrationOverlay = new DordalioLoginRegistrationOverlayModel(
                null,
                this,
                IsTabEmbedded ? VisibilityState.Collapsed : VisibilityState.NotCollapsed);
            // Relayed to this view model's own property notifications; the handler is removed
            // again in `OnNotifyDismissAsync`.
            LoginRegistrationOverlay.PropertyChanged += LoginRegistrationOverlayChanged;

            // Setup DataSource / Menu
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItems);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the start station from a passed <see cref="TypedLocation"/> model.
        /// </summary>
        /// <param name="startLocation">The start location.</param>
        public void SetStartStationFromEnquiry(TypedLocation startLocation)
        {
            // Forwarded to the check-in form so the given location becomes its selected start
            // station.
            _checkInDataSource.SetStartStation(startLocation);
        }

        #endregion

        #region private members

        /// <summary>
        /// Handler for the service's check-out event; the UI always returns to the check-in form,
        /// and the result dialog is shown only when the event carries both check-in and check-out
        /// data.
        /// </summary>
        private async Task OnCheckOut(object sender, CiboCheckOutArgs e)
        {
            // Captured before the checked-in data source is reset below, so the result dialog gets
            // the ticket of the trip that just ended.
            var lastTicket = _checkedInDataSource.CurrentTicket;

            // `false` selects the check-in icon and title.
            UpdateCiboState(false);
            _checkInDataSource.Reset();
            _checkedInDataSource.Reset();
            _menuItems.ReplaceAll(_checkInDataSource);

            Title = App.GetResString(DordalioText.CIBO_CHECKIN_VIEW_TITLE);

            if (e?.CheckInData != null)
            {
                if ((e?.CheckOutData != null) && (lastTicket != null))
                {
                    // An outside caller may set this before check-out; its task must finish before
                    // the dialogs are dismissed, and clearing it keeps a later check-out from
                    // waiting on the old task.
                    if (additionalCheckOutLogic != null)
                    {
                        await additionalCheckOutLogic.Task;
                        additionalCheckOutLogic = null;
                    }

                    // Closes every open dialog, so only the result dialog shows afterwards.
                    await App.Presenter.DismissAllDialogsAsync();

                    Log.Info(() => { return $"Checking out: {JsonConvert.SerializeObject(e.CheckOutData)}"; });

                    var resultViewModel = new DordalioCiboCheckOutResultViewModel(
                        App,
                        e.CheckInData,
                        e.CheckOutData,
                        lastTicket);

                    await App.Presenter.PresentDialogAsync(resultViewModel);
                }
            }
        }

        /// <summary>
        /// Handler for the service's check-in event: the checked-in source is reset before `Setup`
        /// so no items from an earlier trip remain, then the list shows that source.
        /// </summary>
        private void OnCheckIn(object sender, CiboDidCheckInArgs e)
        {
            UpdateCiboState();
            _checkedInDataSource.Reset();
            _checkedInDataSource.Setup(e.CheckInData, e.Ticket);
            _menuItems.ReplaceAll(_checkedInDataSource);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the DORDALIO login registration overlay.
        /// </summary>
        public DordalioLoginRegistrationOverlayModel LoginRegistrationOverlay { get; }

        /// <summary>
        /// Gets The color of the logo.
        /// </summary>
        public IColor LogoColor => CommonColor.NavigationbarContent;

        /// <summary>
        /// Gets the DORDALIO logo.
        /// </summary>
        public IImage DordalioLogo => DordalioImageRessource.ICON_NAVBAR_MYWTA;

        /// <summary>
        /// Gets the tab icon resource active.
        /// </summary>
        public IImage TabIconResourceActive => DordalioImageRessource.ICON_CHECK_IN;

        /// <summary>
        /// Gets the tab icon resource inactive.
        /// </summary>
        public IImage TabIconResourceInactive => DordalioImageRessource.ICON_CHECK_IN;

        /// <summary>
        /// Gets the tab header text.
        /// </summary>
        public ITextResource TabText => DordalioText.EEZY_TITLE;

        /// <summary>
        ///  Gets a value indicating whether this list is embedded as a tab page. Used by <see cref="TabHostViewModel"/>.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is embedded as tab page; otherwise, <c>false</c>.
        /// </value>
        public bool IsTabEmbedded { get; }

        #endregion

        #region Notifications

        /// <summary>
        /// `isCheckIn` true means the user is now checked in, so both tab icons become the
        /// check-out icon and the title becomes the check-out title; false restores the check-in
        /// icon and title. The event is raised only when a handler is attached.
        /// </summary>
        private void UpdateCiboState(bool isCheckIn = true)
        {
            if (UpdateTabBarItem != null)
            {
                var icon = isCheckIn ? DordalioImageRessource.ICON_CHECK_OUT : DordalioImageRessource.ICON_CHECK_IN;
                UpdateTabBarItem.Invoke(icon, icon, null);
            }

            Title = isCheckIn ? App.GetResString(DordalioText.CIBO_CHECKOUT_VIEW_TITLE) : App.GetResString(DordalioText.CIBO_CHECKIN_VIEW_TITLE);
        }

        /// <summary>
        /// OnNotifyDismissAsync
        /// </summary>
        /// <returns>A task.</returns>
        protected override Task<bool> OnNotifyDismissAsync()
        {
            _checkInDataSource.Dispose();
            _checkedInDataSource.Dispose();

            // Removes the subscriptions made in `OnNotifyPresentationCompletedAsync`, so a later
            // service event does not reach this view model.
            _peldaViaService.Delegate.OnDidCheckInEvent -= OnCheckIn;
            _peldaViaService.Delegate.OnDidCheckOutEvent -= OnCheckOut;

            LoginRegistrationOverlay.PropertyChanged -= LoginRegistrationOverlayChanged;
            LoginRegistrationOverlay.Dispose();

            return base.OnNotifyDismissAsync();
        }

        /// <inheritdoc />
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            // Service events are hooked only after presentation has completed;
            // `OnNotifyDismissAsync` removes them again.
            _peldaViaService = App.Resolve<IPeldaViaService>();
            _peldaViaService.Delegate.OnDidCheckInEvent += OnCheckIn;
            _peldaViaService.Delegate.OnDidCheckOutEvent += OnCheckOut;

            // Three cases. Checked in with both data and ticket shows the checked-in list. Not
            // checked in shows the form. Checked in with data or ticket missing matches neither
            // branch, so the list is left as it was.
            if (_peldaViaService.IsCheckedIn
                && (_peldaViaService.CurrentCheckInData != null)
                && (_peldaViaService.CurrentTicket != null))
            {
                _checkedInDataSource.Setup(_peldaViaService.CurrentCheckInData, _peldaViaService.CurrentTicket);
                _menuItems.ReplaceAll(_checkedInDataSource);
                UpdateCiboState();
            }
            else if (!_peldaViaService.IsCheckedIn)
            {
                _menuItems.ReplaceAll(_checkInDataSource);
                UpdateCiboState(false);
            }

            // While the login overlay is visible, no stations are loaded here; they load once
            // `LoginRegistrationOverlayChanged` sees the visibility change.
            if (LoginRegistrationOverlay.OverlayVisibility != VisibilityState.NotCollapsed)
            {
                _checkInDataSource.ReloadStations().DoNotWait();
            }
        }

        private void LoginRegistrationOverlayChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change inside the overlay is raised as a change of the whole
            // `LoginRegistrationOverlay` property, so bindings on it refresh.
            OnPropertyChanged(nameof(LoginRegistrationOverlay));

            // A visibility change in either direction starts a nearest-station reload, which is
            // not awaited.
            if (e.PropertyName == nameof(LoginRegistrationOverlay.OverlayVisibility))
            {
                _checkInDataSource.ReloadStations().DoNotWait();
            }
        }
        #endregion
    }
}
