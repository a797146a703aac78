/*
 * Drives the account tab of the app, with one menu for signed-out users, one for signed-in users
 * and one for accounts awaiting an upgrade, plus commands that open login, registration, privacy
 * and upgrade dialogs through the presenter. Whether a NorraviaFeatureFlags instance with UseSSO2
 * set is present decides between a web-based single sign-on flow and the classic login and
 * registration dialogs. The login and register commands test the flags again when they run, while
 * the button label and the two visibility properties read the _isSSO2 field captured at
 * construction. The constructor builds every command and button before SetupDataSource fills the
 * menu lists, so the lists can use them.
 */
using System;
using System.Runtime.ExceptionServices;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Norravia.ViewModels
{
    public class MyNorraviaViewModel : BaseMyAppViewModel, IMyNorraviaViewModel
    {
        /// <summary>
        /// Set near the end of the constructor; it stays false when the feature flags are not
        /// NorraviaFeatureFlags, so the classic login and registration path is used.
        /// </summary>
        private readonly bool _isSSO2;

        public ICommand PrivacyCommand { get; }
        public StyledNavigationMenuItem PrivacyButton { get; }

        /// <summary>
        /// Under SSO2 the single login button also covers registration, so the label switches to
        /// the combined login-or-register text; otherwise the plain login text is used.
        /// </summary>
        public override string LoginButtonLabel
        {
            get
            {
                if (!_isSSO2)
                {
                    return GetResString(Module.Ticketing.Text.LOGIN);
                }
                return GetResString(NorraviaText.LOGIN_OR_REGISTER);
            }
        }

        public MyNorraviaViewModel(
            ICoreApp coreApp,
            IPaymentHelper paymentHelper,
            IFeatureFlags featureFlags,
            IAccountService accountService,
            ITicketingServiceApp ticketingServiceApp,
            ILocalUserStorage userStorage,
            IUserTracker? userTracker = null,
            IUserTrackerPageAssociation? pageAssociation = null)
            : base(coreApp, paymentHelper, featureFlags, accountService, ticketingServiceApp, userStorage, userTracker)
        {
            Title = GetResString(NorraviaText.MYBVG_TITLE);

            // Under SSO2 registration shows a follow-up dialog and returns early; otherwise the
            // classic registration dialog is prepared with a callback and then presented.
            RegisterCommand = new AsyncCommand(async () =>
            {
                if (featureFlags is NorraviaFeatureFlags { UseSSO2: true })
                {
                    var viewModel = coreApp.GetService<INorraviaRegistrationFollowUpViewModel>();

                    await coreApp.Presenter.PresentDialogAsync(viewModel);
                    return;
                }

                var registrationViewModel = coreApp.GetService<IRegistrationViewModel>();
                // The callback closes every open dialog, moves the main view to tab index 2 when
                // the main view model is a MainViewModel, and then shows the localized
                // registration success alert with a single OK button.
                registrationViewModel.Setup(async () =>
                {
                    await coreApp.Presenter.DismissAllDialogsAsync();
                    var mainViewModel = coreApp.Presenter.MainViewModel as MainViewModel;
                    if (mainViewModel != null)
                    {
                        mainViewModel.CurrentTabIndex = 2;
                    }

                    var title = GetResString(Module.Ticketing.Text.ALERT);
                    var message = GetResString(Module.Ticketing.Text.REGISTRATION_SUCCESSFULL_MESSAGE);
                    var buttonTitle = GetResString(Module.Ticketing.Text.OK);

                    // pageAssociation is optional in the constructor, so the page path may be null.
                    await coreApp.Presenter.ShowMessageAsync(userTracker, pageAssociation?.GetSpecialPagePath(SpecialPageTrackType.SignOut), message, title,
                                                            UITestAutomation.Account.REGISTRATION_SUCCESSFULL, new string[] { buttonTitle });
                });
                await coreApp.Presenter.PresentDialogAsync(registrationViewModel);
            });

            LoginCommand = new AsyncCommand(async () =>
            {
                // All three conditions must hold for the web login: the flag is on, the
                // configuration is NorraviaConfiguration, and a redirect Uri can be built. The Uri
                // constructor throws on a malformed SSO_REDIRECT_URI rather than falling back to
                // classic login.
                if (featureFlags is NorraviaFeatureFlags { UseSSO2: true } && coreApp.GetService<IConfiguration>() is NorraviaConfiguration config &&
                    new Uri(config.SSO_REDIRECT_URI) is { } redirectUri)
                {
                    var viewModel = coreApp.GetService<INorraviaWebViewWithRedirectModel>();
                    // The authorization Url is built from the configuration, the ticketing
                    // service's background system type and the user name of the last login, and
                    // the redirect Uri tells the web view which redirect to capture.
                    viewModel.Setup(NorraviaSSOHelper.SSOAuthUrl(config, ticketingServiceApp.BackgroundSystemType, accountService.UserNameLastLogin), redirectUri);

                    await coreApp.Presenter.PresentDialogAsync(viewModel);

                    // Login only goes ahead when a code can be found in the captured redirect
                    // result; if none is found, for example after the dialog is closed, the
                    // command ends without logging in.
                    if (NorraviaSSOHelper.FindCodeForLoginRedirect(viewModel.RedirectResult) is { } token)
                    {
                        // The credentials carry only the token taken from the redirect; the two
                        // boolean arguments are passed as false.
                        await NorraviaCommonInitialization.ExternalLoginActionAsync(coreApp, new Credentials()
                        {
                            Token = token,
                        }, false, false);
                    }
                }
                else
                {
                    var loginViewModel = coreApp.GetService<ILoginViewModel>();
                    // Success is handed to the base class's LoginSuccessful, and the second Setup
                    // argument is passed as null.
                    loginViewModel.Setup(() => LoginSuccessful(), null);
                    await coreApp.Presenter.PresentDialogAsync(loginViewModel);
                }
            });
            PrivacyCommand = new AsyncCommand(async () =>
            {
                await coreApp.GetService<ITermsHelper>().OpenTrackingInfoCommand();
            });

            PrivacyButton = new StyledNavigationMenuItem(null)
            {
                TestAutomationId = UITestAutomation.AboutView.PrivacyPolicyButton,
                Title = GetResString(Module.Ticketing.Text.PRIVACY_POLICY),
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                ShowDivider = false,
            };

            // Any other flags type leaves _isSSO2 at its default of false.
            if (featureFlags is NorraviaFeatureFlags norraviaFlags)
            {
                _isSSO2 = norraviaFlags.UseSSO2;
            }

            // Called last so the menu buttons and the flag are in place before the lists are
            // filled.
            SetupDataSource();
        }

        /// <inheritdoc />
        public string InfoWindowHeader => GetResString(Ralranor.App.Module.Ticketing.Text.WELCOME);

        /// <inheritdoc />
        public string InfoWindowSubTitle => GetResString(NorraviaText.MYBVG_SUBTITLE);


        /// <inheritdoc />
        public override IImage TabIconResourceActive => NorraviaImageRessource.ICON_NAVBAR_MYBVG_ACTIVE;

        /// <inheritdoc />
        public override IImage TabIconResourceInactive => NorraviaImageRessource.ICON_NAVBAR_MYBVG;

        /// <inheritdoc />
        public override Api.Core.Contracts.ITextResource TabText => NorraviaText.MYBVG_TITLE;

        /// <summary>
        /// This override and the two that follow resolve their view models through
        /// CoreApp.GetService each time they are called.
        /// </summary>
        protected override IViewModel GetHelpViewModel()
        {
            return CoreApp.GetService<INorraviaHelpViewModel>();
        }

        protected override IMainViewModel GetMainViewModel()
        {
            return CoreApp.GetService<IMainViewModel>();
        }

        protected override ISettingsViewModel GetSettingsViewModel()
        {
            return CoreApp.GetService<ISettingsViewModel>();
        }

        /// <summary>
        /// The getter builds a new command on each read; when run it does nothing unless a session
        /// exists and belongs to an App Clip user, and in that case it presents the upgrade dialog.
        /// </summary>
        public ICommand AccountUpgradeCommand => new AsyncCommand(async () =>
        {
            var session = CoreApp.GetService<ITicketingServiceApp>().Session;
            if (session is not null && session.IsAppClipUser)
            {
                var viewModel = CoreApp.GetService<INorraviaAppClipUpgradeViewModel>();

                await Presenter.PresentDialogAsync(viewModel);
            }
        });

        /// <summary>
        /// Registration and privacy visibility are always opposite: with SSO2 the registration
        /// button collapses and the privacy button shows, and without SSO2 the reverse holds.
        /// </summary>
        public VisibilityState RegistrationButtonVisibility =>
            _isSSO2 ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState PrivacyButtonVisibility =>
            _isSSO2 ? VisibilityState.Visible : VisibilityState.Collapsed;

        /// <summary>
        /// The signed-out list gets SettingsButton first, and only when an IUserTracker service
        /// resolves and the HasUserTracker flag is set; HelpButton and AboutButton are always
        /// added.
        /// </summary>
        private void SetupDataSource()
        {
            if (CoreApp.GetService<IUserTracker>() != null && FeatureFlags.HasUserTracker)
            {
                NotLoggedInList.Add(SettingsButton);
            }

            NotLoggedInList.Add(HelpButton);
            NotLoggedInList.Add(AboutButton);

            // The upgrade list below is this list without MyProfileButton and PayMethodsButton.
            LoggedInList.AddRange(new MenuItem[]{
                MyProfileButton,
                PayMethodsButton,
                RouteMapButton,
                SettingsButton,
                HelpButton,
                AboutButton,
                LogOutButton
            });

            AccountToUpgradeList.AddRange(new MenuItem[]{
                RouteMapButton,
                SettingsButton,
                HelpButton,
                AboutButton,
                LogOutButton
            });

            // The menu starts in the signed-out state; switching to the other lists is left to
            // code outside this class.
            CurrentlyDisplayedMenuItems.ReplaceAll(NotLoggedInList);
        }
    }
}
