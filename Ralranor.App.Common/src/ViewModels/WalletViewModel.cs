/*
 * Backs the wallet tab: it keeps one observable list of ticket items, plus at most one
 * bundle-ticket button, and exposes it to the view as a data source. NotifyChangeTicketStoreAsync
 * rebuilds that list from the wallet service's locally stored items. RefreshTicketStoreAsync asks
 * the service to update from the server and turns failures into an error text and, if the wallet
 * tab is current, an error dialog. Presentation and app-state events run ChangeWalletUpdateState,
 * which sets Updating. Updating starts or stops a one-second timer that refreshes ticket states
 * and drops expired tickets. When presentation completes, the local rebuild runs first, then a
 * background server refresh.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.ViewModels
{
    public class WalletViewModel : ViewModel, ITabViewModel, ITicketStore, IWalletViewModel
    {
        /// <summary>
        /// Used as the bundle button's automation id and as the key for finding an existing bundle
        /// button inside TicketList, so every lookup and the button factory must use this same
        /// value.
        /// </summary>
        protected const string BundleTicketsButtonId = "BundleTicketButton";

        private readonly TabViewModelConfig _config;

        private readonly IConnectivityChecker _connectivityChecker;
        private readonly IPendingTransactionsHelper _pendingTransactionsHelper;
        private readonly ITicketingServiceApp _ticketingService;
        private readonly IKeyValueDatabase _db;
        private readonly IVasWebApi _vasWebApi;

        /// <summary>
        /// Holds the text of the last failed wallet refresh; NoActiveTickets shows it before
        /// anything else, and it is cleared on a session change or a refresh that ends with Ok.
        /// </summary>
        private string _lastWalletErrorText;
        private int _itemPosition;

        protected readonly IBundleTicketService BundleTicketService;
        protected readonly ITicketItemHelper TicketItemHelper;
        protected readonly ITicketExportToWalletHelper TicketExportToWalletHelper;

        /// <summary>
        /// Holds TicketItemModel entries and possibly one StyledButtonMenuItem for bundle tickets,
        /// which is why the ticket code filters with OfType and why Count includes the button.
        /// </summary>
        protected readonly ObservableList<MonitoredObject> TicketList;
        protected readonly Timer Timer;
        protected readonly ITimeService TimeService;
        protected readonly IFeatureFlags FeatureFlags;
        protected readonly IWalletService _walletService;

        /// <summary>
        /// Timer interval in milliseconds, giving one tick per second while Updating is true.
        /// </summary>
        private readonly int _timerMs = 1000;

        public StyledButtonMenuItem BundleTicketButton { get; private set; }

        /// <summary>
        /// When true the bundle button is inserted at index 0, otherwise appended after the
        /// tickets; this shifts ticket indexes by one in JumpToTicket.
        /// </summary>
        public bool BundleTripTicketsButtonAtTheTop { get; set; }

        public WalletViewModel(
            ICoreApp coreApp, 
            TabViewModelConfig config, 
            ITicketItemHelper ticketItemHelper,
            ITimeService timeService, 
            IConnectivityChecker connectivityChecker,
            IBundleTicketService bundleTicketService,
            IPendingTransactionsHelper pendingTransactionsHelper,
            IFeatureFlags featureFlags,
            ITicketingServiceApp ticketingServiceApp,
            IKeyValueDatabase keyValueDatabase,
            IVasWebApi vasWebApi,
            ITicketExportToWalletHelper ticketExportToWalletHelper,
            IBundleTicketStore bundleTicketStore,
            IWalletService walletService
            ) : base(coreApp)
        {
            _config = config;

            Title = GetResString(Text.WALLET_TITLE);


            TicketItemHelper = ticketItemHelper;
            TimeService = timeService;
            _connectivityChecker = connectivityChecker;
            BundleTicketService = bundleTicketService;
            _pendingTransactionsHelper = pendingTransactionsHelper;
            FeatureFlags = featureFlags;
            _ticketingService = ticketingServiceApp;
            _db = keyValueDatabase;
            _vasWebApi = vasWebApi;
            TicketExportToWalletHelper = ticketExportToWalletHelper;
            _walletService = walletService;

            // Live bundle updates are wired only when the feature flag is on and a store is given;
            // otherwise the button is only added during NotifyChangeTicketStoreAsync.
            if (FeatureFlags.ShowAvailableBundleTicketsInWallet && bundleTicketStore != null)
            {
                bundleTicketStore.BundleTicketsChanged += BundleTicketsChanged;
            }

            TicketList = new ObservableList<MonitoredObject>();
            // Every change to the list is re-raised as TicketsChanged with empty args, so
            // ITicketStore listeners need not know about ObservableList.
            TicketList.ListChanged += (s, e) => TicketsChanged?.Invoke(this, EventArgs.Empty);
            // The data source wraps the same list instance, so the view sees additions and
            // removals made through TicketList.
            Tickets = new InMemoryDataSource<MonitoredObject>(TicketList);


            // AutoReset keeps it repeating, but each tick and each list rebuild switch Enabled off
            // while they work and restore it from Updating afterwards.
            Timer = new Timer(_timerMs)
            {
                AutoReset = true
            };

            TicketHistoryCommand = new AsyncCommand(async () => {                
                var viewModel = CoreApp.GetService<ITicketHistoryViewModel>();
                await Presenter.PresentDialogAsync(viewModel);
            });

            RefreshCommand = new AsyncCommand(async () => await RefreshTicketStoreAsync());

            // Only a TicketItemModel that is not Expired opens full screen; taps on the bundle
            // button or on an expired ticket do nothing.
            OpenTicketFullscreenCommand = new AsyncCommand(async (s, param) => {
                if (param.FirstOrDefault() is TicketItemModel ticketItem &&
                    ticketItem.State != TicketState.Expired)
                {
                    var viewModel = CoreApp.GetService<IFullScreenTicketViewModel>();
                    viewModel.TicketModel = ticketItem;
                    await Presenter.PresentDialogAsync(viewModel);
                }
            });

            RegisterCommand = new AsyncCommand(async () => {
                var viewModel = CoreApp.GetService<IMyAppViewModel>();
                await viewModel.RegisterCommand?.Execute();
            });

            LoginCommand = new AsyncCommand(async () => {
                var viewModel = CoreApp.GetService<IMyAppViewModel>();
                await viewModel.LoginCommand?.Execute();
            });

            // Elapsed fires off the UI thread; OnTimerElapsed marshals its work onto the UI thread
            // itself.
            Timer.Elapsed += (object sender, ElapsedEventArgs args) => OnTimerElapsed();
            // Both visibility properties are computed from TicketList.Count and have no setter, so
            // they must be raised by hand on every list change.
            TicketList.ListChanged += (object sender, EventArgs args) => {
                OnPropertyChangedExplicit(nameof(TicketsVisibility));
                OnPropertyChangedExplicit(nameof(NoTicketsVisibility));
            };

            // Any dialog or page change can show or hide the wallet, so the update state is
            // recomputed each time; these calls pass no app-state args, so the background-return
            // branch does not run.
            Presenter.PresentationChanged += (s, args) => {
                ChangeWalletUpdateState();
            };
            // Passing args lets ChangeWalletUpdateState tell a return to Active apart from a
            // presentation change and resync time and wallet only then.
            CoreApp.GetService<IAppLifecycleService>().AppStateChanged += (sender, args) =>
            {
                if (args != null && args.CurrentAppState == AppState.Active)
                {
                    UpdateUserNotificationsAsync().DoNotWait(CoreApp.AppLog);
                }

                ChangeWalletUpdateState(args);
            };

            // A second handler on the same event that only starts the notification update on
            // Active; it does not touch the update state.
            CoreApp.GetService<IAppLifecycleService>().AppStateChanged += (sender, e) =>
            {
                if (e.CurrentAppState == AppState.Active)
                {
                    UpdateUserNotificationsAsync().DoNotWait(CoreApp.AppLog);
                }
            };

            // Lets a login or logout clear the stored error text; the finalizer detaches this
            // handler again.
            _ticketingService.SessionStateChanged += OnSessionChanged;
        }

        ~WalletViewModel()
        {
            _ticketingService.SessionStateChanged -= OnSessionChanged;
        }

        public IImage BackgroundImage
        {
            get => CommonImageRessource.IMG_WALLET_EMPTY;
        }

        /// <summary>
        /// Returns an already completed task; both app-state handlers start it fire-and-forget
        /// through DoNotWait.
        /// </summary>
        public Task UpdateUserNotificationsAsync()
        {
            return Task.CompletedTask;
        }

        public VisibilityState HistoryButtonVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public VisibilityState IsRefreshInProgress
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        /// <summary>
        /// Index in TicketList that the view scrolls to; JumpToTicket sets it unless the user has
        /// scrolled since the last reset.
        /// </summary>
        public int ItemPosition
        {
            get => _itemPosition;
            protected set
            {
                _itemPosition = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Picks the empty-state text in order: stored error, then a login prompt when the session
        /// has no email, then the plain no-tickets text. For example, after a timed-out refresh the
        /// timeout text stays even for a logged-out user until the session changes or a refresh
        /// succeeds.
        /// </summary>
        public string NoActiveTickets
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_lastWalletErrorText))
                {
                    return _lastWalletErrorText;
                }

                if (_ticketingService.Session?.Credentials?.Email == null)
                {
                    return GetResString(Text.LOG_IN_TO_SEE_TICKETS);
                }

                return GetResString(Text.NO_ACTIVE_TICKETS);
            }
        }

        public VisibilityState NoTicketsVisibility
        {
            // Count includes the bundle button, so a list holding only that button hides the empty
            // state.
            get => TicketList.Count > 0 ? VisibilityState.Hidden : VisibilityState.Visible;
        }

        public VisibilityState CredentialsInputVisibility
        {
            // Login and register buttons show only when there is no session email and the list is
            // empty; a logged-out user with stored tickets sees the tickets instead.
            get =>  _ticketingService.Session?.Credentials?.Email == null &&
                    TicketList.Count == 0 ? VisibilityState.Visible : VisibilityState.Hidden;
        }

        public virtual string LoginButtonLabel => GetResString(Text.LOGIN);

        public string RegisterButtonLabel => GetResString(Text.REGISTER);

        public string LoginButtonAutomationID => UITestAutomation.MyAppView.LoginButtonAutomationID;

        public string RegisterButtonAutomationID => UITestAutomation.MyAppView.RegisterButtonAutomationID;

        public virtual ButtonColorsModel LoginButtonColors => ButtonColorsModel.LOGIN;

        public virtual ButtonColorsModel RegisterButtonColors => ButtonColorsModel.REGISTER;

        public ICommand RegisterCommand { get; protected set; }

        public ICommand LoginCommand { get; protected set; }

        public virtual ICommand OpenTicketFullscreenCommand { get; }

        public ICommand RefreshCommand { get; }

        public string TicketHistoryButtonTestAutomatedTestId => UITestAutomation.TicketWalletView.TicketHistoryButtonTestAutomatedTestId;

        public ICommand TicketHistoryCommand { get; }

        public IImage TicketHistoryIcon => CommonImageRessource.ICON_TICKET_HISTORY;

        public virtual IColor SpinnerColor => CommonColor.ContentPrimary;

        public virtual IColor HistoryButtonColor => CommonColor.WalletHistoryButton;

        public virtual IColor ImageColor => CommonColor.WalletImage;

        public virtual IColor ImageLabelColor => CommonColor.WalletImageLabel;

        public IDataSource<MonitoredObject> Tickets { get => Get<IDataSource<MonitoredObject>>(); private set => Set(value); }

        public event EventHandler TicketsChanged;

        public VisibilityState TicketsVisibility
        {
            get => TicketList.Count > 0 ? VisibilityState.Visible : VisibilityState.Hidden;
        }

        /// <summary>
        /// Stops JumpToTicket from moving the list once the user has scrolled; cleared by every
        /// refresh and when the app is active while the wallet is not visible.
        /// </summary>
        public bool UserDidScrolled { get; set; }

        public IImage TabIconResourceActive
        {
            get => _config.TabIconActiveImage;
        }

        public IImage TabIconResourceInactive
        {
            get => _config.TabIconInactiveImage;
        }

        public ITextResource TabText
        {
            get => _config.TabText;
        }

        /// <summary>
        /// Only ChangeWalletUpdateState sets this; it raises the change and then starts or stops
        /// the timer, and other code restores Timer.Enabled from this value after pausing it.
        /// </summary>
        public bool Updating
        {
            get => Get<bool>();
            private set
            {
                SetAndNotifyMany(value);
                
                if (value)
                {
                    Timer.Start();
                }
                else
                {
                    Timer.Stop();
                }
            }
        }

        /// <summary>
        /// Finds the first ticket whose layout TicketId matches and scrolls to its index in the
        /// full list. Example: with the bundle button at the top and the ticket second, pos is 1. A
        /// blank id or an unknown ticket does nothing. A new purchase still gets the export info
        /// dialog when the user has scrolled.
        /// </summary>
        public virtual async Task JumpToTicket(string ticketId, bool isNewPurchase = false)
        {
            if (!string.IsNullOrWhiteSpace(ticketId))
            {
                var ticketItem = TicketList.OfType<TicketItemModel>().FirstOrDefault(t => t.WalletItem?.LayoutData.TicketId == ticketId);
                var pos = ticketItem != null ? TicketList.IndexOf(ticketItem) : -1;
                if (pos >= 0 && pos < TicketList.Count)
                {
                    if (!UserDidScrolled)
                    {
                        ItemPosition = pos;
                    }
                    if (isNewPurchase)
                    {
                        await CheckForWalletExportInfoDialog(ticketItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns without a dialog for a null ticket or one that is PreActive.
        /// </summary>
        protected virtual async Task CheckForWalletExportInfoDialog(TicketItemModel ticketItem)
        {
            if (ticketItem == null || ticketItem.State == TicketState.PreActive)
            {
                return;
            }

            // The storage key is read from configuration; under it a list of per-user "don't show
            // again" entries is kept.
            var ticketExportToWalletInfoDbKey = CoreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.ShowTicketExportToWalletDbKey);

            var notificationValues = await _db.GetValuesAsync<SwitchSettingsDbEntry>(ticketExportToWalletInfoDbKey);

            // The user is the credentials email, else the login data customer email; when neither
            // exists both sides are null, so an entry stored with a null user also suppresses the
            // dialog.
            if (notificationValues != null && notificationValues.FirstOrDefault(n => n.User == (_vasWebApi.Session?.Credentials?.Email ?? _vasWebApi.Session?.LoginData?.Customer?.EMail)) != null)
            {
                return;
            }

            // No dialog when neither Apple nor Google export is enabled, since there would be
            // nothing to export to.
            var ticketExportToWalletType = await TicketExportToWalletHelper.IsExportToWalletEnabled();
            if (!ticketExportToWalletType.isAppleExportEnabled && !ticketExportToWalletType.isGoogleExportEnabled)
            {
                return;
            }

            var title = GetResString(Text.ALERT);
            var description = GetResString(Text.TICKET_EXPORT_TO_WALLET_INFO);
            var viewModel = CoreApp.GetService<ITicketInfoExportDialogViewModel>();
            viewModel.Title = title;
            viewModel.TicketItem = ticketItem;
            viewModel.Description = description;
            await Presenter.PresentDialogAsync(viewModel);

            // Only an explicit opt-out is stored: the entry is appended to the loaded list, or to
            // a new one, and the whole list is written back under the same key.
            if (viewModel.DoNotShowAgain)
            {
                var dbEntry = new SwitchSettingsDbEntry { DontShowAgain = true, User = _vasWebApi.Session?.Credentials?.Email ?? _vasWebApi.Session?.LoginData?.Customer?.EMail };
                notificationValues ??= new List<SwitchSettingsDbEntry>();
                notificationValues.Add(dbEntry);

                await _db.SetValuesAsync(ticketExportToWalletInfoDbKey, notificationValues);
            }
        }

        /// <summary>
        /// Clearing the error makes NoActiveTickets fall back to the login prompt or the no-tickets
        /// text for the new session.
        /// </summary>
        public void OnSessionChanged()
        {
            _lastWalletErrorText = "";
            OnPropertyChangedExplicit(nameof(NoActiveTickets));
        }

        /// <summary>
        /// Resets the scroll flag and shows the spinner before any network work. The wallet service
        /// is only called when connectivity is NOError or Unknown; any other result skips the
        /// update without setting an error text. Ok clears the stored error, UpdateAborted leaves
        /// it unchanged, and the spinner is hidden at the end in every path that returns normally.
        /// </summary>
        public async Task RefreshTicketStoreAsync()
        {
            UserDidScrolled = false;

            IsRefreshInProgress = VisibilityState.Visible;

            OnManyPropertiesChanged(nameof(CredentialsInputVisibility), nameof(NoActiveTickets));

            var connectivity = await _connectivityChecker.CheckConnectionAsync();
            if (connectivity == ConnectivityError.NOError ||
                connectivity == ConnectivityError.Unknown)
            {
                var updateResult = await _walletService.UpdateWalletAsync(true);
                if (updateResult.Error != WalletUpdateError.Ok &&
                    updateResult.Error != WalletUpdateError.UpdateAborted)
                {
                    var error = "";
                    // Default automation id for the error view, replaced by the matching case
                    // below.
                    UITestAutomation.Id errorView = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                    // Error values without a case leave error empty, so nothing is stored or shown
                    // for them.
                    switch (updateResult.Error)
                    {
                        case WalletUpdateError.NoConnectivity:
                            error = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                            errorView = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                            break;
                        case WalletUpdateError.NotLoggedIn:
                            error = GetResString(Text.NOT_LOGGED_IN_ERROR);
                            errorView = UITestAutomation.ERROR_NOT_LOGGED_IN;
                            break;
                        case WalletUpdateError.WebApiError:
                            error = GetResString(Text.WALLET_UPDATE_WEBAPI_ERROR);
                            // Appends the server's detail in parentheses, e.g. a base text "X" and
                            // detail "503" give "X (503)".
                            if (!string.IsNullOrWhiteSpace(updateResult.ExplicitError))
                            {
                                error = $"{error} ({updateResult.ExplicitError})";
                            }
                            errorView = UITestAutomation.WALLET_UPDATE_WEBAPI_ERROR;
                            break;
                        case WalletUpdateError.TimeOut:
                            error = GetResString(Text.TIMEOUT);
                            errorView = UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;
                            break;
                    }

                    if (!string.IsNullOrWhiteSpace(error))
                    {
                        _lastWalletErrorText = error;
                        // The text is stored either way, but a dialog only interrupts the user
                        // when the main view model's current tab is the wallet or directly
                        // contains it.
                        if (Presenter.TopViewModel is IMainViewModel mainViewModel &&
                            (mainViewModel.CurrentTabViewModel is IWalletViewModel ||
                            mainViewModel.CurrentTabViewModel.SubViewModels?.FirstOrDefault(vmSub => vmSub is IWalletViewModel) != null))
                        {
                            // The list is handed to Setup empty and the accept item is added to it
                            // afterwards.
                            var errorMenuItems = new ObservableList<MenuItem>();

                            var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                            errorDialogVm.Setup(error, error, errorView, errorMenuItems);

                            // Accept button
                            var acceptMenuItem = new StyledButtonMenuItem(CoreApp)
                            {
                                TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                                Title = GetResString(Text.ACCEPT)
                            };
                            // Accept just dismisses this error dialog; no retry is started.
                            acceptMenuItem.ButtonCommand = new AsyncCommand(acceptMenuItem,
                                async () => await Presenter.DismissDialogAsync(errorDialogVm));
                            errorMenuItems.Add(acceptMenuItem);

                            await Presenter.PresentDialogAsync(errorDialogVm);
                        }
                        // Raised after the dialog closes so the empty-state text shows the new
                        // error.
                        OnManyPropertiesChanged(nameof(NoActiveTickets));
                    }
                }
                else if (updateResult.Error == WalletUpdateError.Ok)
                {
                    _lastWalletErrorText = "";
                }
            }
            IsRefreshInProgress = VisibilityState.Hidden;
        }

        /// <summary>
        /// Pauses the timer so a tick cannot update or remove items while the list is rebuilt, then
        /// builds fresh models from the locally stored wallet items.
        /// </summary>
        public virtual async Task NotifyChangeTicketStoreAsync()
        {
            Timer.Enabled = false;

            // Create a new list of ticket items.
            var walletItems = _walletService.GetWalletDbItems();
            var newTicketsList = walletItems.Select(item => {
                var layoutData = item.LayoutData;
                // Missing validity dates become the default value of their type through
                // GetValueOrDefault.
                return new TicketItemModel(CoreApp, item, layoutData.ValidFrom.GetValueOrDefault(), layoutData.ValidTo.GetValueOrDefault(), null, null);
            }).ToList();

            await TicketExportToWalletHelper.UpdateWalletExportStateForTicketList(newTicketsList);

            // Active tickets come first, newest start first; all others follow, oldest start
            // first. Example: active A from 10:00 and B from 12:00, others C from 9:00 and D from
            // 8:00, give B, A, D, C.
            var activeTickets = newTicketsList.Where(t => t.State == TicketState.Active).OrderByDescending(t => t.ValidFrom).ToList();
            var notActiveTickets = newTicketsList.Where(t => t.State != TicketState.Active).OrderBy(t => t.ValidFrom).ToList();

            var tmpTicketList = activeTickets.Concat(notActiveTickets).ToList();

            // Each model computes its current state before the comparison and before being shown.
            foreach (var i in tmpTicketList)
            {
                i.Update();
            }

            // Check if our new list differ from the existing one.
            bool matches = true;

            // The list is replaced only if counts differ or some new ticket id is missing from the
            // current list. Order and state changes alone do not replace it. A present bundle
            // button counts in TicketList.Count, so three stored tickets against three tickets
            // plus the button gives 3 vs 4 and a replace.
            if (tmpTicketList.Count == TicketList.Count)
            {
                // Check for same tickets - no matter what position.
                foreach (var item in tmpTicketList)
                {
                    matches = TicketList.OfType<TicketItemModel>().Any(tm => tm.Id == item.Id);
                    if (!matches)
                    {
                        break;
                    }
                }
            }
            else
            {
                matches = false;
            }

            CoreApp.AppLog.Verbose($"UpdateWalletItems aufgerufen mit match: {matches}");

            if (!matches)
            {
                // Replacing drops the bundle button too, so it is re-added below when bundle
                // tickets exist.
                TicketList.ReplaceAll(tmpTicketList);

                if (FeatureFlags.ShowAvailableBundleTicketsInWallet)
                {
                    var bundleTickets = BundleTicketService.GetBundleTickets();
                    if (bundleTickets.Count > 0)
                    {
                        AddBundleTicketButton();
                    }
                }
            }

            // Restores the timer only if the wallet is still meant to be updating.
            Timer.Enabled = Updating;

            OnManyPropertiesChanged(nameof(CredentialsInputVisibility), nameof(NoActiveTickets));
        }

        /// <summary>
        /// Stops ticking when the wallet is dismissed and always lets the dismissal go ahead.
        /// </summary>
        protected override Task<bool> OnNotifyDismissAsync()
        {
            Timer.Enabled = false;

            return Task.FromResult(true);
        }

        /// <summary>
        /// The spinner covers the fast local rebuild first; the server refresh then runs without
        /// waiting and manages the spinner itself.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            IsRefreshInProgress = VisibilityState.Visible;
            await NotifyChangeTicketStoreAsync();
            IsRefreshInProgress = VisibilityState.Hidden;

            var connectivity = await _connectivityChecker.CheckConnectionAsync();
            if (connectivity == ConnectivityError.NOError ||
                connectivity == ConnectivityError.Unknown)
            {
                RefreshTicketStoreAsync().DoNotWait(CoreApp.AppLog);
            }
        }

        /// <summary>
        /// Runs on the UI thread because it changes the bound list. The timer is paused during the
        /// pass so ticks cannot overlap. Every ticket's state is updated, and expired ones are
        /// collected first and removed after the loop, so the list is not changed while it is being
        /// enumerated. Example: three tickets with one now Expired leave two items.
        /// </summary>
        protected virtual void OnTimerElapsed()
        {
            CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(() =>
                {
                    Timer.Enabled = false;

                    var removedTickets = new List<TicketItemModel>();

                    foreach (var t in
                        TicketList.OfType<TicketItemModel>())
                    {
                        t.Update();


                        if (t.State == TicketState.Expired)
                        {
                            removedTickets.Add(t);
                        }
                    }

                    if (removedTickets.Count > 0)
                    {
                        TicketList.RemoveRange(removedTickets);
                    }

                    Timer.Enabled = Updating;
                }
            );
        }

        /// <summary>
        /// Overridable so subclasses can pass colors; null uses the item's default styling. The
        /// automation id set here is what later lookups match on.
        /// </summary>
        protected virtual StyledButtonMenuItem CreateBundleTicketButton(ButtonColorsModel colors = null)
        {
            var bundleMenuItem = new StyledButtonMenuItem(CoreApp, colors)
            {
                TestAutomationId = BundleTicketsButtonId,
                Title = GetResString(Text.SHOW_BUNDLE_TICKETS),
            };

            return bundleMenuItem;
        }

        /// <summary>
        /// Builds a new button with its command on each call and removes any button already in the
        /// list by id first, so the list never holds two bundle buttons.
        /// </summary>
        protected void AddBundleTicketButton()
        {
            BundleTicketButton = CreateBundleTicketButton();

            BundleTicketButton.ButtonCommand = new AsyncCommand(BundleTicketButton, async () =>
            {
                var viewModel = CoreApp.GetService<IBundleTicketViewModel>();
                await Presenter.PresentDialogAsync(viewModel);
            });

            if (TicketList.FirstOrDefault(t => t is StyledButtonMenuItem item && 
                item.TestAutomationId == BundleTicketsButtonId) is StyledButtonMenuItem exisitngButton)
            {
                TicketList.Remove(exisitngButton);
            }

            if (BundleTripTicketsButtonAtTheTop)
            {
                TicketList.Insert(0, BundleTicketButton);
            }
            else
            {
                TicketList.Add(BundleTicketButton);
            }
        }

        /// <summary>
        /// Keeps the button in step with the bundle store while the flag is on: it adds one when
        /// tickets exist and no button is present, and removes it when none remain.
        /// </summary>
        protected virtual void BundleTicketsChanged(object sender, EventArgs e)
        {
            if (FeatureFlags.ShowAvailableBundleTicketsInWallet)
            {
                var bundleTickets = BundleTicketService.GetBundleTickets();
                if (bundleTickets.Count > 0)
                {
                    if (TicketList.FirstOrDefault(t => t is StyledButtonMenuItem item &&
                        item.TestAutomationId == BundleTicketsButtonId) == null)
                    {
                        AddBundleTicketButton();
                    }
                }
                else
                {
                    // Remove Bundle Ticket Button if no BundleTickets are available
                    var findButton = TicketList.FirstOrDefault(t => t is StyledButtonMenuItem item &&
                        item.TestAutomationId == BundleTicketsButtonId);
                    if (findButton is StyledButtonMenuItem buttonToRemove)
                    {
                        TicketList.Remove(buttonToRemove);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if VM in object tree is a WalletViewModel-Type
        /// consider SubViewModels also
        /// indepenedent of tab-position (user currently in another tab)
        /// </summary>
        /// <returns></returns>
        private bool IsWalletViewModelAvailable() 
        {
            // Looks only two levels deep: the main view model's sub view models and their direct
            // children; a wallet nested deeper is not found.
            if (Presenter.TopViewModel != null)
            {
                var wallet = Presenter?.MainViewModel?.SubViewModels?.FirstOrDefault(vm =>
                {
                    if (!(vm is IWalletViewModel))
                    {
                        return vm.SubViewModels?.FirstOrDefault(vmSub => vmSub is IWalletViewModel) != null;
                    }
                    return true;
                });
                return wallet != null;
            }
            return false;
        }

        /// <summary>
        /// Checks if VM in object tree is a WalletViewModel-Type
        /// and only search an object in lowest level (user currently on the wallet page)
        /// </summary>
        /// <returns></returns>
        private bool IsWalletViewVisible()
        {
            // Looks at the active tab and its direct children only.
            if (Presenter.MainViewModel.ActiveSubViewModel is IWalletViewModel)
            {
                return true;
            }
            return Presenter.MainViewModel.ActiveSubViewModel.SubViewModels?.FirstOrDefault(vmSub => vmSub is IWalletViewModel) != null;
        }

        /// <summary>
        /// Async void because it runs from event handlers. When a wallet view model is found it
        /// sets Updating, the history button and the scroll reset, and checks pending transactions
        /// while the wallet is visible. The app-state args are passed only by the first lifecycle
        /// handler.
        /// </summary>
        private async void ChangeWalletUpdateState(AppStateChangedEventArgs appStateChangedEvent = null)
        {
            if (IsWalletViewModelAvailable())
            {
                // AcceptTerms and OutdatedVersion count as active besides Active, so the timer
                // keeps running while those screens are up over a visible wallet.
                var isAppActive = CoreApp.GetService<IAppLifecycleService>().CurrentAppState is
                    (AppState.Active or
                    AppState.AcceptTerms or
                    AppState.OutdatedVersion);
                var isWalletViewVisible = IsWalletViewVisible();
                Updating = isAppActive && isWalletViewVisible;

                // The history button shows only when the session has both a user and credentials.
                HistoryButtonVisibility = (_ticketingService?.Session?.User == null || _ticketingService?.Session?.Credentials == null) ?
                    VisibilityState.Hidden : VisibilityState.Visible;

                // Leaving the wallet while the app is active clears the scroll flag, so the next
                // JumpToTicket scrolls again.
                if (isAppActive && !isWalletViewVisible)
                {
                    UserDidScrolled = false;
                }

                if (isAppActive && isWalletViewVisible)
                {
                    await _pendingTransactionsHelper.CheckPendingTransactionsAsync();
                }
            }
            // Runs whether or not a wallet view model exists: on a return to Active the time
            // offset is awaited first, so the wallet update that follows starts from corrected
            // time.
            if (appStateChangedEvent != null &&
                appStateChangedEvent.CurrentAppState == AppState.Active)
            {
                CoreApp.AppLog.Verbose("<<<--- TimeServiceUpdate from background");
                await TimeService.UpdateTimeDifferenceAsync();
                CoreApp.AppLog.Verbose("<<<--- WalletUpdate from background");
                _walletService.UpdateWalletAsync(true).DoNotWait(CoreApp.AppLog);
            }
        }
    }
}
