/*
 * Shows a registration screen for app clip users, made up of a privacy policy link, an information
 * text and a create-account button. The constructor builds the menu items first and the commands
 * second, because the create-account command is tied to the register button that SetupItems
 * creates. Pressing that button stores a marker in the key-value database and opens a single
 * sign-on registration web page. If the redirect carries a login code, it logs in with that code
 * and closes this dialog. Tracking of the menu's text input items is started after every press.
 */
using System;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.NorraviaSingleSignOn;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.TicketingApp;
using Shared = Ralranor.App.UITest.Shared;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaAppClipUpgradeViewModel : MenuViewModel, INorraviaAppClipUpgradeViewModel
    {
        /// <summary>
        /// Key of the entry written at the start of the create-account flow. It is written before
        /// the web registration is shown, so it is stored even when registration is not finished.
        /// </summary>
        private const string AppClipUpgradeInitiatedDbKey = "AppClipUpgradeInitiated";
        private readonly IKeyValueDatabase _kvDatabase;
        private readonly IPlatformService _platformService;
        private readonly ITicketingServiceApp _ticketingService;
        /// <summary>
        /// Created in SetupItems and wired to CreateAccountCommand in SetupCommands; it is null
        /// until SetupItems has run.
        /// </summary>
        StyledButtonMenuItem _registerButton;

        public string InfoText => GetResString(Module.Ticketing.Text.APPCLIP_UPGRADE_INFORMATION);
        public ICommand CreateAccountCommand { get; private set; }
        private string CreateButtonText => GetResString(Module.Ticketing.Text.CREATE_ACCOUNT);
        public ButtonItem PrivacyPolicyButton { get; private set; }
        private ICommand PrivacyPolicyCommand { get; set; }

        public NorraviaAppClipUpgradeViewModel(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase, ITicketingServiceApp ticketingService, IPlatformService platformService) : base(coreApp)
        {
            _kvDatabase = keyValueDatabase;
            _ticketingService = ticketingService;
            _platformService = platformService;

            Title = GetResString(Module.Ticketing.Text.REGISTER);

            // SetupItems must run first. The create-account command is constructed with
            // _registerButton, and SetupCommands then sets that button's ButtonCommand, which
            // would fail on a null button.
            SetupItems();
            SetupCommands();
        }

        /// <summary>
        /// Setup all commands
        /// </summary>
        private void SetupCommands()
        {
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Back only dismisses this view model's dialog.
            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });

            Header = GetResString(Module.Ticketing.Text.CREATE_ACCOUNT);

            CreateAccountCommand = new AsyncCommand(_registerButton, async (trackCommand, param) =>
            {
                var connectivity = CoreApp.GetService<IConnectivityChecker>();
                // The trackable pre-check is marked as passed unconditionally, before any
                // registration step runs.
                trackCommand.TrackableCheckPassed = true;

                // ... register start in kvDb
                _kvDatabase.SetValue(AppClipUpgradeInitiatedDbKey, new SettingDbEntry());
                // Only a NorraviaConfiguration carries the redirect URI; with any other
                // configuration the registration step is skipped and only the tracking below runs.
                var config = CoreApp.GetService<IConfiguration>() as NorraviaConfiguration;
                if (config != null)
                {
                    var norraviaAppClipRedirectUri = new Uri(config.SSO_REDIRECT_URI);
                    if (norraviaAppClipRedirectUri != null)
                    {
                        var vmSSO = CoreApp.GetService<INorraviaWebViewWithRedirectModel>();
                        // The registration URL is built from the configuration and the ticketing
                        // service's background system type. After the awaited dialog returns, the
                        // web view's RedirectResult is searched for a login code.
                        vmSSO.Setup(NorraviaSSOHelper.SSORegistrationUrl(config, _ticketingService.BackgroundSystemType), norraviaAppClipRedirectUri);
                        await Presenter.PresentDialogAsync(vmSSO);
                        var ssoLoginRedirectUrl = NorraviaSSOHelper.FindCodeForLoginRedirect(vmSSO.RedirectResult);
                        // A null result skips the login and leaves this dialog open.
                        if (ssoLoginRedirectUrl != null)
                        {
                            // The redirect code is sent as the credential token together with the
                            // current session's email, if there is one. isAppClipUpgrade falls
                            // back to false when there is no session.
                            await NorraviaCommonInitialization.ExternalLoginActionAsync(
                                CoreApp,
                                new Module.Ticketing.TicketingService.Models.Account.Credentials
                                {
                                    Email = _ticketingService.Session?.Credentials?.Email,
                                    Token = ssoLoginRedirectUrl
                                },
                                resetPin: false,
                                isAppClipUpgrade: _ticketingService.Session?.IsAppClipUser ?? false);

                            await Presenter.DismissDialogAsync(this);
                        }
                    }
                }

                var userTracker = CoreApp.GetService<IUserTrackerHelper>();
                // Tracking is started without being awaited and runs whether or not registration
                // completed. When no IUserTrackerHelper is available, nothing is evaluated.
                userTracker?.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
            });
            ((Command)CreateAccountCommand).HasTrackablePreCheckConditions = true;
            _registerButton.ButtonCommand = CreateAccountCommand;
        }

        // Setup the menu items.
        private void SetupItems()
        {
            PrivacyPolicyButton = new StyledNavigationMenuItem() { TestAutomationId = Shared.UITestAutomation.AboutView.PrivacyPolicyButton, Title = GetResString(Module.Ticketing.Text.PRIVACY_POLICY),
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT, ShowDivider = true };
            PrivacyPolicyCommand = new AsyncCommand(PrivacyPolicyButton, async () =>
            {
                // Opens the data protection terms through the shared ITermsHelper.
                await CoreApp.GetService<ITermsHelper>().OpenDataProtectionCommand();
            });
            PrivacyPolicyButton.ButtonCommand = PrivacyPolicyCommand;

            // create register button
            _registerButton = new StyledButtonMenuItem(CoreApp, Common.Models.ButtonColorsModel.DEFAULT)
            {
                Title = CreateButtonText,
            };

            // The list order is the display order: privacy link, spacer, info text, and the
            // register button last.
            var items = new ObservableList<MenuItem>
            {
                PrivacyPolicyButton,
                new StyledPlaceholderMenuItem(CoreApp),
                new StyledTextMenuItem()
                {
                    Text = InfoText,
                    TextSize = _platformService.GetPlatform() == Core.Contracts.Platform.Android ? 18 : 16
                },
                _registerButton,
            };
            // MenuItems is replaced with a new source built over these four items.
            MenuItems = new InMemoryDataSource<MenuItem>(items);
        }  
    }
}
