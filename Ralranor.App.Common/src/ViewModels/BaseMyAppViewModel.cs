/*
 * Drives an account tab's visible state from the ticketing session. A successful login or a
 * session-state change picks one of four view states. SetMyAppViewState turns that state into five
 * visibility properties. UpdateMenuItems then copies one of three subclass-filled lists into the
 * observable list behind MenuItems, and changes to that list are raised as a MenuItems property
 * change. The session subscription is made only once presentation completes: the current session
 * is applied first, then locally stored card numbers are copied onto the user. For pseudonymous or
 * express-checkout sessions, logout asks for confirmation before calling the account service and
 * the OnLogOut hook.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Abstract base: subclasses fill the three menu lists and supply the help, main and settings
    /// view models, the tab text and the tab icons.
    /// </summary>
    public abstract class BaseMyAppViewModel : MenuViewModel, IMyAppViewModel, ITabViewModel
    {
        private readonly IPaymentHelper _paymentHelper;
        private readonly IUserTracker _userTracker;
        private readonly IAccountService _accountService;
        private ITicketingServiceApp _ticketingService;
        private ILocalUserStorage _userStorage;
        protected readonly IFeatureFlags FeatureFlags;
        public ICommand AccountUpgradeCommand;

        public abstract ITextResource TabText { get; }

        /// <summary>
        /// Backing store for MenuItems. UpdateMenuItems replaces its whole content, so items added
        /// to it directly are lost at the next state change.
        /// </summary>
        protected readonly ObservableList<MenuItem> CurrentlyDisplayedMenuItems = new ObservableList<MenuItem>();

        /// <summary>
        /// Shown whenever AccountInfoVisibility is Visible, which holds for both LoggedIn and
        /// LoggedInPseudonymous.
        /// </summary>
        protected readonly List<MenuItem> LoggedInList = new List<MenuItem>();

        /// <summary>
        /// Shown for NotLoggedIn, the only state in which InfoWindowVisibility is Visible.
        /// </summary>
        protected readonly List<MenuItem> NotLoggedInList = new List<MenuItem>();

        /// <summary>
        /// Shown for AccountToUpgrade, the only state in which AccountUpgradeVisibility is Visible.
        /// </summary>
        protected readonly List<MenuItem> AccountToUpgradeList = new List<MenuItem>();

        protected BaseMyAppViewModel(ICoreApp             coreApp,
                                     IPaymentHelper       paymentHelper,
                                     IFeatureFlags        featureFlags,
                                     IAccountService      accountService,
                                     ITicketingServiceApp ticketingServiceApp,
                                     ILocalUserStorage    userStorage,
                                     IUserTracker         userTracker = null)
                : base(coreApp)
        {
            _paymentHelper       = paymentHelper;
            _userTracker         = userTracker;
            FeatureFlags         = featureFlags;
            _accountService      = accountService;
            _ticketingService    = ticketingServiceApp;
            _userStorage         = userStorage;

            // The data source changed event is forwarded as a MenuItems property change so bound
            // views reload the list after each ReplaceAll.
            MenuItems = new InMemoryDataSource<MenuItem>(CurrentlyDisplayedMenuItems);
            MenuItems.DataSourceChanged += (sender, args) =>
            {
                OnPropertyChanged(nameof(MenuItems));
            };
        }

        /// <summary>
        /// Built as first name, a space and last name. LoginSuccessful yields a single space when
        /// there is no user, while a session change without user or credentials sets an empty
        /// string.
        /// </summary>
        public string AccountName
        {
            get => Get<string>();
            private set => Set(value);
        }

        public string AccountEmail
        {
            get => Get<string>();
            private set => Set(value);
        }

        public VisibilityState AccountInfoVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        public VisibilityState InfoWindowVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        /// <summary>
        /// Unlike the other visibility properties, this one has a public setter, so code outside
        /// the class can change it between state changes.
        /// </summary>
        public VisibilityState UserVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public event EventHandler OnMyAppViewStateChanged;

        /// <summary>
        /// Every case assigns all five visibilities, so nothing from the previous state remains. A
        /// value outside the four cases leaves them untouched but still refreshes the menu and
        /// raises the event. For example, NotLoggedIn with HasRegistrationCodeForSignUp set shows
        /// the info window and the link-account button and hides the rest.
        /// </summary>
        public void SetMyAppViewState(MyAppViewState state)
        {
            switch (state)
            {
                case MyAppViewState.NotLoggedIn:
                    InfoWindowVisibility      = VisibilityState.Visible;
                    UserVisibility            = VisibilityState.Gone;
                    AccountInfoVisibility     = VisibilityState.Gone;
                    AccountUpgradeVisibility  = VisibilityState.Gone;
                    LinkAccountButtonVisibility = FeatureFlags.HasRegistrationCodeForSignUp ? VisibilityState.Visible : VisibilityState.Gone;
                    break;

                case MyAppViewState.LoggedIn:
                    InfoWindowVisibility      = VisibilityState.Gone;
                    UserVisibility            = VisibilityState.Visible;
                    AccountInfoVisibility     = VisibilityState.Visible;
                    AccountUpgradeVisibility  = VisibilityState.Gone;
                    LinkAccountButtonVisibility = VisibilityState.Gone;
                    break;

                case MyAppViewState.LoggedInPseudonymous:
                    InfoWindowVisibility      = VisibilityState.Gone;
                    UserVisibility            = VisibilityState.Gone;
                    AccountInfoVisibility     = VisibilityState.Visible;
                    AccountUpgradeVisibility  = VisibilityState.Gone;
                    LinkAccountButtonVisibility = VisibilityState.Gone;
                    break;

                case MyAppViewState.AccountToUpgrade:
                    InfoWindowVisibility      = VisibilityState.Gone;
                    UserVisibility            = VisibilityState.Gone;
                    AccountInfoVisibility     = VisibilityState.Gone;
                    AccountUpgradeVisibility  = VisibilityState.Visible;
                    LinkAccountButtonVisibility = VisibilityState.Gone;
                    break;
            }

            // This must run after the assignments above, because UpdateMenuItems chooses the list
            // from these visibilities.
            this.UpdateMenuItems();
            OnMyAppViewStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateMenuItems()
        {
            // The order of checks sets precedence: info window first, then account info, then
            // upgrade. If none is visible, the displayed list keeps its previous contents.
            if (InfoWindowVisibility == VisibilityState.Visible)
                CurrentlyDisplayedMenuItems.ReplaceAll(NotLoggedInList);
            else if (AccountInfoVisibility == VisibilityState.Visible)
                CurrentlyDisplayedMenuItems.ReplaceAll(LoggedInList);
            else if (AccountUpgradeVisibility == VisibilityState.Visible)
                CurrentlyDisplayedMenuItems.ReplaceAll(AccountToUpgradeList);
        }

        public virtual string LoginButtonLabel => GetResString(Text.LOGIN);
        public virtual string LinkAccountButtonLabel => GetResString(Text.LINK_ACCOUNT);
        public string RegisterButtonLabel => GetResString(Text.REGISTER);
        public string LoginButtonAutomationID => UITestAutomation.MyAppView.LoginButtonAutomationID;
        public string LinkAccountButtonAutomationId => UITestAutomation.MyAppView.LinkAccountButtonAutomationId;

        public string RegisterButtonAutomationID =>
                UITestAutomation.MyAppView.RegisterButtonAutomationID;

        public virtual ButtonColorsModel LoginButtonColors => ButtonColorsModel.LOGIN;

        public virtual ButtonColorsModel LinkAccountButtonColors => ButtonColorsModel.REGISTER;

        public virtual ButtonColorsModel RegisterButtonColors => ButtonColorsModel.REGISTER;

        public ICommand RegisterCommand { get; protected set; }

        public ICommand LoginCommand { get; set;}

        public ICommand LinkAccountCommand { get; protected set;}

        public VisibilityState LinkAccountButtonVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        /// <summary>
        /// Each of these getters builds a new item on every read instead of caching one.
        /// </summary>
        public StyledNavigationMenuItem AboutButton => BaseMyAppViewModelItems.GetAboutItem(CoreApp);
        public StyledNavigationMenuItem HelpButton => BaseMyAppViewModelItems.GetHelpItem(CoreApp, GetHelpViewModel);
        public StyledNavigationMenuItem LogOutButton => BaseMyAppViewModelItems.GetLogOutButton(CoreApp, LogoutButtonCommand);
        public StyledNavigationMenuItem MyProfileButton => BaseMyAppViewModelItems.GetMyProfileItem(CoreApp);
        public StyledNavigationMenuItem PayMethodsButton => BaseMyAppViewModelItems.GetPayMethodsButton(CoreApp, _paymentHelper, Title);
        public StyledNavigationMenuItem RouteMapButton => BaseMyAppViewModelItems.GetRouteMapButton(CoreApp);
        public StyledNavigationMenuItem SettingsButton => BaseMyAppViewModelItems.GetSettingsItem(CoreApp, GetSettingsViewModel);
        public virtual IImage TabIconResourceActive { get; }
        public virtual IImage TabIconResourceInactive { get; }
        public string AccountUpgradeTitle => GetResString(Text.ALERT);
        public string AccountUpgradeDescription => GetResString(Text.APPCLIP_UPGRADE_DESCRIPTION);
        public string AccountUpgradeButtonLabel => GetResString(Text.REGISTER);
        public string AccountUpgradeTestAutomationId = UITestAutomation.MyAppView.AppClipUpgradeTestAutomationId;

        public VisibilityState AccountUpgradeVisibility
        {
            get => Get<VisibilityState>();
            private set => Set(value);
        }

        /// <summary>
        /// The app-clip check wins over the pseudonymous check, and both require a non-null
        /// session. A missing service or session falls through to LoggedIn. The two account service
        /// tasks are started without being awaited, and their failures go to the app log.
        /// </summary>
        public async Task LoginSuccessful()
        {
            var user = _ticketingService?.Session?.User;
            AccountName = user?.FirstName + " " + user?.LastName;
            AccountEmail = _ticketingService?.Session?.Credentials?.Email;

            if (_ticketingService?.Session != null && _ticketingService.Session.IsAppClipUser)
            {
                SetMyAppViewState(MyAppViewState.AccountToUpgrade);
            }
            else if (_ticketingService?.Session != null && _ticketingService.Session.IsPseudonymous)
            {
                SetMyAppViewState(MyAppViewState.LoggedInPseudonymous);
            }
            else
            {
                SetMyAppViewState(MyAppViewState.LoggedIn);
            }

            _accountService?.LoginSuccessful().DoNotWait(CoreApp.AppLog);
            _accountService?.LoginUpdates().DoNotWait(CoreApp.AppLog);
        }

        /// <summary>
        /// When a session is both pseudonymous and express checkout, the guest warning and its
        /// automation id are used. The session is read without a null check here.
        /// </summary>
        public virtual async Task LogoutButtonCommand()
        {
            if (_ticketingService.Session.IsPseudonymous || _ticketingService.Session.IsExpressCheckOutUser)
            {
                var message = _ticketingService.Session.IsPseudonymous ? GetResString(Text.GUEST_CHECKOUT_LOGOUT_WARNING) : GetResString(Text.EXPRESS_CHECKOUT_LOGOUT_WARNING);
                var automationId = _ticketingService.Session.IsPseudonymous ? UITestAutomation.GUEST_CHECKOUT_LOGOUT_WARNING : UITestAutomation.EXPRESS_CHECKOUT_LOGOUT_WARNING;
                switch (await Presenter.ShowMessageAsync(message: message,
                                                        header: GetResString(Text.WARNING),
                                                        testAutomationId: automationId,
                                                        GetResString(Text.YES),
                                                        GetResString(Text.NO)))
                {
                    // Only result 0, the first button (Yes), logs out; any other answer just
                    // returns.
                    case 0:
                        await Logout();
                        break;
                }
                return;
            }
            await Logout();
        }

        /// <summary>
        /// Runs in this order: account service logout, then the subclass hook, then user tracking.
        /// Tracking reads the email from the session after logout has completed and only runs when
        /// the feature flag is set.
        /// </summary>
        public async Task Logout()
        {
            await _accountService.Logout();
            await OnLogOut();

            if (FeatureFlags.HasUserTracker)
                _userTracker?.TrackUser(_ticketingService.Session?.Credentials?.Email).DoNotWait(CoreApp.AppLog);

        }

        /// <summary>
        /// Default hook does nothing; subclasses override it for extra cleanup after the account
        /// service logout.
        /// </summary>
        protected virtual Task OnLogOut()
        {
            return Task.CompletedTask;
        }

        protected abstract IViewModel GetHelpViewModel();
        protected abstract IMainViewModel GetMainViewModel();
        protected abstract ISettingsViewModel GetSettingsViewModel();

        /// <summary>
        /// Needs both a user and credentials; otherwise name and email are cleared and the state
        /// becomes NotLoggedIn. An empty or whitespace-only email also gives NotLoggedIn, but the
        /// name is still filled from the user. As in LoginSuccessful, app clip takes precedence
        /// over pseudonymous.
        /// </summary>
        protected virtual void OnTicketingSessionChanged(ISession session)
        {
            if (session?.User != null && session.Credentials != null)
            {
                var user = session.User;
                AccountName = user?.FirstName + " " + user?.LastName;
                AccountEmail = session.Credentials?.Email;

                bool isLoggedIn = !string.IsNullOrWhiteSpace(session.Credentials.Email);
                if (isLoggedIn)
                {
                    if(session != null && session.IsAppClipUser)
                    {
                        SetMyAppViewState(MyAppViewState.AccountToUpgrade);
                    }
                    else if (session.IsPseudonymous)
                    {
                        SetMyAppViewState(MyAppViewState.LoggedInPseudonymous);
                    }
                    else
                    {
                        SetMyAppViewState(MyAppViewState.LoggedIn);
                    }
                }
                else
                {
                    SetMyAppViewState(MyAppViewState.NotLoggedIn);
                }
            }
            else
            {
                AccountName = "";
                AccountEmail = "";

                SetMyAppViewState(MyAppViewState.NotLoggedIn);
            }

            // Raises change notifications for these three visibilities again, after the Set calls
            // made inside SetMyAppViewState.
            OnManyPropertiesChanged(nameof(InfoWindowVisibility), nameof(AccountInfoVisibility), nameof(AccountUpgradeVisibility));
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The current session is applied before subscribing, so the view is correct even if no
            // change event ever fires.
            TicketingServiceSessionChanged(_ticketingService.Session);
            var localOnlyUserData = _userStorage != null ? await _userStorage.GetLocalOnlyUserDataAsync() : null;
            if(localOnlyUserData != null)
            {
                var session = _ticketingService.Session;
                if(session != null)
                {
                    // The card numbers are copied only when the session user is this concrete User
                    // type; any other ISession user skips the copy. The copy happens after the
                    // session was applied to the view above.
                    var user = session.User as Module.Ticketing.TicketingService.Models.Account.User;
                    if(user != null)
                    {
                        user.ApprenticeCardNumber = localOnlyUserData.ApprenticeCardNumber;
                        user.SocialPassNumber = localOnlyUserData.SocialPassNumber;
                    }
                }
            }
            // The handler rereads _ticketingService.Session on each event instead of receiving the
            // session.
            _ticketingService.SessionStateChanged += () => TicketingServiceSessionChanged(_ticketingService.Session);
            await base.OnNotifyPresentationCompletedAsync();
        }

        private void TicketingServiceSessionChanged(ISession session)
        {
            OnTicketingSessionChanged(session);
        }
    }
}
