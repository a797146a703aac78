/*
 * Loads, shows and searches a user's ticket purchase history through an injected updater that does
 * the loading and filtering and reports back through three events. The started event shows the
 * refresh indicator, the item event replaces the observable list and the completed event hides the
 * indicator. Every list change then raises TicketCount and MenuItems. Each change of search text
 * runs SearchCommand, which waits, cancels any earlier wait and then asks the updater to filter;
 * the updater calls back into FilterHistory and GetGroupedHeaderItem. Presentation attaches the
 * session handler again and reloads, and dismissal cancels the work and detaches the handlers.
 */
using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.UITest.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TicketingText = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ViewModels
{
    public class TicketHistoryViewModel : MenuViewModel, ITicketHistoryViewModel
    {
        /// <summary>
        /// Debounce wait in milliseconds, passed to Task.Delay, before a search is sent to the
        /// updater.
        /// </summary>
        protected const int SearchDelay = 400;
        private readonly ITicketingServiceApp _ticketingService;

        public TicketHistoryViewModel(ICoreApp coreApp,
                                       ITicketingServiceApp ticketingServiceApp,
                                       ITicketHistoryUpdater ticketHistoryUpdater) : base(coreApp)
        {
            _ticketingService = ticketingServiceApp;

            Title = GetResString(TicketingText.TICKETHISTORYVIEWMODEL_TITLE);

            CurrentTopRightImage = SearchImage;

            IsRefreshAvailable = true;
            IsRefreshInProgress = VisibilityState.NotVisible;

            SearchText = "";

            DataHelper = ticketHistoryUpdater;

            // The updater calls these two back while it builds the list: one narrows each date
            // group by the search text, the other makes the header item for each group.
            DataHelper.AdditionalFilterFunc = FilterHistory;
            DataHelper.GetGroupedHeaderItemFunc = GetGroupedHeaderItem;

            DataHelper.UpdateDatasourceStarted += UpdateDatasourceStartedEvent;
            DataHelper.UpdateDatasource += UpdateDatasourceEvent;
            DataHelper.UpdateDatasourceCompleted += UpdateDatasourceCompletedEvent;

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(TicketingText.TICKET_HISTORY);

            // Toggles search mode; the IsSearchModeActive setter swaps the icon and refresh
            // availability. Clearing a non-blank search text runs SearchCommand through the
            // SearchText setter, so the unfiltered list is built again.
            TopRightButtonCommand = new AsyncCommand(this, async () =>
            {
                IsSearchModeActive = !IsSearchModeActive;

                if (!String.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = "";
                }
            });

            SelectTicketCommand = new AsyncCommand(async (s, paramTicket) =>
            {
                await SelectHistoryItem(paramTicket);
            });

            RefreshCommand = new AsyncCommand(async () =>
            {
                await RefreshHistory();
            });

            // Debounces typing. For example, typing "a" and then "b" 100 ms later cancels the
            // first 400 ms wait, so only the wait started for "ab" reaches FilterDatasource.
            SearchCommand = new AsyncCommand(async () =>
            {
                CurrentTopRightImage = IsSearchModeActive ? DeleteImage : SearchImage;
                // Refresh is blocked while a search is pending, so RefreshHistory cannot start a
                // load during the debounce.
                IsRefreshAvailable = false;

                // Cancels the previous pending search before a new source replaces it in the field
                // that RefreshHistory also cancels.
                _lastSearchCmdTokenSource?.Cancel();
                _lastSearchCmdTokenSource = new CancellationTokenSource();

                await Task.Run(async () =>
                {
                    try
                    {
                        await Task.Delay(SearchDelay, _lastSearchCmdTokenSource.Token);

                        if (!_lastSearchCmdTokenSource.IsCancellationRequested)
                        {
                            await DataHelper.FilterDatasource(_lastSearchCmdTokenSource.Token);
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        //ignore
                    }
                });

                // Reached even on cancellation, because TaskCanceledException is caught inside the
                // task. Refresh stays off while search mode is active.
                IsRefreshAvailable = !IsSearchModeActive;
            });

            // MenuItems wraps the observable list, and its ListChanged event keeps the count text
            // and bound list in step.
            MenuItems = new InMemoryDataSource<MenuItem>(ObservableMenuItemList);
            ObservableMenuItemList.ListChanged += UpdateProperties;

            ticketingServiceApp.SessionStateChanged += OnSessionChanged;
        }

        ~TicketHistoryViewModel()
        {
            _ticketingService.SessionStateChanged -= OnSessionChanged;
        }

        protected ITicketHistoryUpdater DataHelper { get; }
        protected ObservableList<MenuItem> ObservableMenuItemList { get; } = new ObservableList<MenuItem>();


        /// <summary>
        /// Source for the latest pending search. Both SearchCommand and RefreshHistory cancel it,
        /// so a stale filter does not run over a newer result.
        /// </summary>
        protected CancellationTokenSource _lastSearchCmdTokenSource;
        /// <summary>
        /// Set to false while a child dialog is shown, so RefreshHistory skips its reload for as
        /// long as that dialog is presented.
        /// </summary>
        protected bool AutoLoadOnPresentationCompleted { get; set; } = true;

        public IUITestAutomationId SearchEditTextButtonTestAutomatedTestId { get; } = UITestAutomation.TicketHistoryView.SearchEditTextButtonTestAutomatedTestId;
        public SimpleTextInputColorsModel SearchEditTextColors { get; } = SimpleTextInputColorsModel.ENQUIRY;

        /// <summary>
        /// The setter also calls NavigationDidUpdate so that the host can redraw the navigation bar
        /// button.
        /// </summary>
        public IImage CurrentTopRightImage
        {
            get { return Get<IImage>(); }
            private set
            {
                Set(value);
                NavigationDidUpdate?.Invoke(this);
            }
        }
        public IImage SearchImage => CommonImageRessource.ICON_NAV_SEARCH;
        public IImage DeleteImage => CommonImageRessource.ICON_CART_DELETE;
        public IColor CurrentTopRightImageColor => CommonColor.NavigationbarContent;

        public bool IsRefreshAvailable
        {
            get { return Get<bool>(); }
            protected set { Set(value); }
        }

        public VisibilityState IsRefreshInProgress
        {
            get { return Get<VisibilityState>(); }
            protected set
            {
                Set(value);
            }
        }

        /// <summary>
        /// The setter keeps the top-right button in step with the mode: an active search shows the
        /// delete icon and disables refresh, an inactive one shows the search icon and enables it.
        /// </summary>
        public bool IsSearchModeActive
        {
            get { return Get<bool>(); }
            protected set
            {
                Set(value);
                CurrentTopRightImage = value ? DeleteImage : SearchImage;
                IsRefreshAvailable = !value;
            }
        }

        public ICommand RefreshCommand { get; }
        public ITextResource SearchHint => TicketingText.TICKET_SEARCH;
        /// <summary>
        /// SearchCommand runs only when Set reports a changed value, so assigning the same text
        /// again does not start another search.
        /// </summary>
        public string SearchText
        {
            get { return Get<string>(); }
            set
            {
                if (Set(value))
                {
                    SearchCommand?.Execute();
                }
            }
        }

        public ICommand SelectTicketCommand { get; protected set; }
        /// <summary>
        /// Counts only TicketHistoryModel entries, so the group header items in the same list are
        /// left out; three tickets under two date headers give 3.
        /// </summary>
        public string TicketCount => string.Format(GetResString(TicketingText.TICKET_COUNTER), ObservableMenuItemList.Where(item => (item is TicketHistoryModel)).Count(), GetResString(TicketingText.ORDERED_BY_PURCHASE_DATE));

        public ICommand TopRightButtonCommand
        {
            get { return Get<ICommand>(); }
            protected set
            {
                Set(value);
                NavigationDidUpdate?.Invoke(this);
            }
        }
        protected ICommand SearchCommand { get; set; }

        public Action<ViewModel> NavigationDidUpdate { get; set; }

        public IImage BackgroundImage => CommonImageRessource.IMG_WALLET_EMPTY;
        public virtual IColor ImageLabelColor => CommonColor.WalletImageLabel;

        /// <summary>
        /// Depends only on the session: it is visible when there is no session, no credentials or
        /// no email. An empty list while logged in leaves it hidden.
        /// </summary>
        public VisibilityState NoTicketsVisibility
        {
            get
            {
                return _ticketingService.Session?.Credentials?.Email == null ? VisibilityState.Visible : VisibilityState.NotVisible;
            }
        }
        public string NoActiveTickets
        {
            get
            {
                if (_ticketingService.Session?.Credentials?.Email == null)
                {
                    return GetResString(TicketingText.LOG_IN_TO_SEE_TICKETS);
                }
                else
                {
                    return GetResString(TicketingText.NO_ACTIVE_TICKETS);
                }
            }
        }

        /// <summary>
        /// Cancels the updater's pending work, then raises the placeholder properties again,
        /// because both are worked out from the session. A session without an email also empties
        /// the list.
        /// </summary>
        public void OnSessionChanged()
        {
            DataHelper.CancelAll();
            OnPropertyChangedExplicit(nameof(NoActiveTickets));
            OnPropertyChangedExplicit(nameof(NoTicketsVisibility));

            if (_ticketingService.Session?.Credentials?.Email == null)
            {
                if (ObservableMenuItemList.Any())
                {
                    ObservableMenuItemList.Clear();
                }
            }
        }

        /// <summary>
        /// Cancels work and detaches from the updater and the session event so late results
        /// cannot update a dismissed screen.
        /// </summary>
        protected override Task<bool> OnNotifyDismissAsync()
        {
            DataHelper.CancelAll();
            _ticketingService.SessionStateChanged -= OnSessionChanged;
            DataHelper.UpdateDatasourceStarted -= UpdateDatasourceStartedEvent;
            DataHelper.UpdateDatasource -= UpdateDatasourceEvent;
            DataHelper.UpdateDatasourceCompleted -= UpdateDatasourceCompletedEvent;

            return base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// None and UpdateAborted show nothing. The four mapped errors choose a text and a test id,
        /// and any other value leaves the text empty, so no dialog appears.
        /// </summary>
        private async Task ShowHistoryLoadingError(WalletUpdateError error, string explicitError)
        {
            if ((error != WalletUpdateError.None) && (error != WalletUpdateError.UpdateAborted))
            {
                string errorString = "";
                UITestAutomation.Id errorDialogColorTestElementId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;

                switch (error)
                {
                    case WalletUpdateError.NoConnectivity:
                        errorString = GetResString(TicketingText.NO_INTERNET_CONNECTION_ERROR);
                        errorDialogColorTestElementId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                        break;

                    case WalletUpdateError.NotLoggedIn:
                        errorString = GetResString(TicketingText.NOT_LOGGED_IN_ERROR);
                        errorDialogColorTestElementId = UITestAutomation.ERROR_NOT_LOGGED_IN;
                        break;

                    case WalletUpdateError.WebApiError:
                        errorString = GetResString(TicketingText.WALLET_UPDATE_WEBAPI_ERROR);
                        // Appends the server detail, giving text such as "message (detail)"; a
                        // blank detail leaves the base text alone.
                        if (!String.IsNullOrWhiteSpace(explicitError))
                        {
                            errorString += $" ({explicitError})";
                        }
                        errorDialogColorTestElementId = UITestAutomation.WALLET_UPDATE_WEBAPI_ERROR;
                        break;

                    case WalletUpdateError.TimeOut:
                        errorString = GetResString(TicketingText.TIMEOUT);
                        errorDialogColorTestElementId = UITestAutomation.INTERNET_CONNECTION_TIMEOUT_ERROR;
                        break;
                }

                // The dialog appears only when this view model is the top one. The same text goes
                // in as both the first and the second argument of Setup.
                if ((!String.IsNullOrWhiteSpace(errorString)) && (Presenter.TopViewModel is TicketHistoryViewModel))
                {
                    //show error dialog. 
                    ObservableList<MenuItem> itemList = new ObservableList<MenuItem>();

                    IErrorDialogViewModel errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                    errorDialogVm.Setup(errorString, errorString, errorDialogColorTestElementId, itemList);

                    //accept button:
                    StyledButtonMenuItem acceptButton = new StyledButtonMenuItem(CoreApp)
                    {
                        TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                        Title = GetResString(TicketingText.ACCEPT),
                    };
                    acceptButton.ButtonCommand = new AsyncCommand(acceptButton, async () =>
                    {
                        await Presenter.DismissDialogAsync(errorDialogVm);
                    });

                    itemList.Add(acceptButton);

                    // Keeps RefreshHistory from reloading while the error dialog is shown.
                    AutoLoadOnPresentationCompleted = false;
                    await Presenter.PresentDialogAsync(errorDialogVm);
                    AutoLoadOnPresentationCompleted = true;
                }
            }            
        }

        /// <summary>
        /// The handler is removed before it is added, so presenting the view model more than once
        /// does not stack subscriptions to the session event.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Attached again once shown, as a dismissal detaches the session handler.
            _ticketingService.SessionStateChanged -= OnSessionChanged;
            _ticketingService.SessionStateChanged += OnSessionChanged;
            await base.OnNotifyPresentationCompletedAsync();
            await RefreshHistory();
        }

        /// <summary>
        /// Runs only when no child dialog is open, no search is pending or active, and no load is
        /// already in progress.
        /// </summary>
        protected virtual async Task RefreshHistory()
        {
            if (AutoLoadOnPresentationCompleted && IsRefreshAvailable && IsRefreshInProgress != VisibilityState.Visible)
            {
                // Clearing the text first resets any filter; if the text changed, this also runs
                // SearchCommand through the setter.
                SearchText = "";

                WalletUpdateError error;
                string explicitError = "";
                try
                {
                    // Cancels the debounced search that clearing the text may just have started,
                    // so it does not filter over the load's result.
                    _lastSearchCmdTokenSource?.Cancel();
                    (WalletUpdateError err, string strError) = await DataHelper.LoadWalletItems();
                    error = err;
                    explicitError = strError;
                }
                catch(TaskCanceledException )
                {
                    // A cancelled load becomes UpdateAborted, which ShowHistoryLoadingError passes
                    // over without a dialog.
                    error = WalletUpdateError.UpdateAborted;
                }
                

                await ShowHistoryLoadingError(error, explicitError);
            }
        }

        /// <summary>
        /// Acts only when the first parameter is a TicketHistoryModel and an ITicketItemHelper
        /// service resolves; otherwise it does nothing.
        /// </summary>
        protected virtual async Task SelectHistoryItem(object[] paramsArray)
        {
            if (paramsArray?.FirstOrDefault() is TicketHistoryModel ticketHistoryModel && CoreApp.GetService<ITicketItemHelper>() is ITicketItemHelper ticketItemHelper)
            {
                ISingleTicketHistoryViewModel singleTicketHistoryViewModel = CoreApp.GetService<ISingleTicketHistoryViewModel>();
                singleTicketHistoryViewModel.Ticket = ticketHistoryModel;
                // The detail screen takes this list's header as its title.
                singleTicketHistoryViewModel.Title = Header;

                // Keeps RefreshHistory from reloading while the detail dialog is shown.
                AutoLoadOnPresentationCompleted = false;
                await Presenter.PresentDialogAsync(singleTicketHistoryViewModel);
                AutoLoadOnPresentationCompleted = true;
            }
        }


        protected virtual void UpdateDatasourceStartedEvent(object sender, EventArgs eventArgs)
        {
            IsRefreshInProgress = VisibilityState.Visible;
        }

        /// <summary>
        /// Replaces the whole contents, and the ListChanged handler then updates the count and the
        /// bound list.
        /// </summary>
        protected virtual void UpdateDatasourceEvent(object sender, List<MenuItem> newItems)
        {
            ObservableMenuItemList.ReplaceAll(newItems);
        }

        protected virtual void UpdateDatasourceCompletedEvent(object sender, EventArgs eventArgs)
        {
            IsRefreshInProgress = VisibilityState.NotVisible;
        }

        private void UpdateProperties(object sender, EventArgs e)
        {
            OnPropertyChangedExplicit(nameof(TicketCount));
            OnPropertyChanged(nameof(MenuItems));
        }

        /// <summary>
        /// With non-empty search text and no cancellation, it builds a new dictionary. Each group
        /// keeps its date key, even when no entries match, and holds the entries whose SearchString
        /// contains the text, in any case, ordered by Title. Searching "day" matches an entry whose
        /// SearchString is "Day Pass". Otherwise the input is returned unchanged, wrapped in a
        /// completed task.
        /// </summary>
        private Task<IDictionary<DateTime, IList<TicketHistoryModel>>> FilterHistory(IDictionary<DateTime, IList<TicketHistoryModel>> listToFilter, CancellationToken ct)
        {
            if ((!string.IsNullOrEmpty(SearchText)) && (!ct.IsCancellationRequested))
            {
                string lowerCaseSearchPattern = SearchText.ToLowerInvariant();

                IDictionary<DateTime, IList<TicketHistoryModel>> resultDictionary = new Dictionary<DateTime, IList<TicketHistoryModel>>();
                foreach (KeyValuePair<DateTime, IList<TicketHistoryModel>> keyPair in listToFilter)
                {
                    resultDictionary[keyPair.Key] = keyPair.Value.Where(s => s.SearchString.ToLowerInvariant().Contains(lowerCaseSearchPattern)).OrderBy(s => s.Title).ToList();
                }

                return Task.FromResult(resultDictionary);
            }

            return Task.FromResult(listToFilter);
        }
        /// <summary>
        /// Builds the header row for a group from the text supplied by the updater.
        /// </summary>
        private TicketHistoryGroupHeaderItem GetGroupedHeaderItem(string text)
        {
            return new TicketHistoryGroupHeaderItem(CoreApp)
            {
                Title = text,
            };
        }
    }
}
