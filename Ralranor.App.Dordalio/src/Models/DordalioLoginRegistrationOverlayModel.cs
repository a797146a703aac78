/*
 * Drives a login and registration overlay that is visible while the ticketing service has no
 * logged-in session and hidden once it has one. The constructor resolves the ticketing and account
 * services and builds the About, Register and Login commands. Each command resolves its helper or
 * dialog view model only when it runs, then hands it to the app presenter. The constructor also
 * hooks the session-change event and evaluates it once, and OverlayVisibility is stored through
 * the monitored base class's Get and Set. Dispose removes that hook, and the login command passes
 * either the caller's action or DefaultLoginAction on to the login view model.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.LoginAndRegistration;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared;
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Dordalio.Models
{
    public sealed class DordalioLoginRegistrationOverlayModel : MonitoredObject, IDisposable
    {
        private readonly ITicketingServiceApp _ticketingService;
        /// <summary>
        /// Read only by DefaultLoginAction, which dismisses this view model after a login; the
        /// overlay model itself is never dismissed here.
        /// </summary>
        private readonly IViewModel _vm;
        private readonly IAccountService _accountService;
        /// <summary>
        /// Set by the first Dispose call and never reset.
        /// </summary>
        private bool _isDisposed;

        public string AboutCommandTestAutomationId { get; } = UITestAutomation.MyAppView.AboutButtonTestAutomationId;

        public IColor OverlayBackgroundColor { get; } = DordalioColor.MyDordalioOverlayBackground;
        public IColor SubTitleTextColor { get; } = DordalioColor.MyDordalioSubTitle;
        public IColor AboutImageColor { get; } = DordalioColor.MyDordalioAboutImage;
        public IColor LorvotixLogoColor { get; } = DordalioColor.LoginRegistrationLogoImage;
        public IColor BackImageColor { get; } = DordalioColor.LoginRegistrationBackImage;

        /// <summary>
        /// Without a login action the default one runs after login; without a view model nothing is
        /// dismissed then.
        /// </summary>
        public DordalioLoginRegistrationOverlayModel(Func<Task> loginAction = null, IViewModel vm = null, VisibilityState closeButtonVisibility = VisibilityState.Hidden)
        {
            _ticketingService = CoreApp.Resolve<ITicketingServiceApp>();
            _accountService = CoreApp.Resolve<IAccountService>();
            _vm = vm;
            CloseButtonVisibility = closeButtonVisibility;

            // Nothing is resolved at construction for the three commands; each execution resolves
            // its helper or view model from CoreApp at that moment.
            AboutCommand = new AsyncCommand(async () =>
            {
                await CoreApp.Resolve<ITermsHelper>().OpenAboutCommand().ConfigureAwait(continueOnCapturedContext: false);
            });

            RegisterCommand = new AsyncCommand(async () =>
            {
                var registrationVm = CoreApp.Resolve<IRegistrationViewModel>();
                await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(registrationVm).ConfigureAwait(continueOnCapturedContext: false);
            });

            LoginCommand = new AsyncCommand(async () =>
            {
                // The fallback is chosen on each execution, but loginAction itself is captured
                // once at construction; passing null means DefaultLoginAction runs, which
                // dismisses _vm only if one was given.
                var loginVm = CoreApp.Resolve<ILoginHelper>().GetLoginViewModel(loginAction ?? DefaultLoginAction);
                await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(loginVm).ConfigureAwait(continueOnCapturedContext: false);
            });

            // Subscribes for the lifetime of the overlay; Dispose must be called to remove the
            // handler from the service.
            _ticketingService.SessionStateChanged += TicketingServiceSessionChanged;
            // Called once directly so the visibility is right before the first session change.
            TicketingServiceSessionChanged();
        }

        private async Task DefaultLoginAction()
        {
            // Both account calls are started without awaiting, so the dialog is dismissed without
            // waiting for them.
            _accountService.LoginSuccessful().DoNotWait();
            _accountService.LoginUpdates().DoNotWait();
            if (_vm != null)
            {
                await CoreApp.Resolve<IAppContext>().Presenter.DismissDialogAsync(_vm).ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public VisibilityState OverlayVisibility
        {
            get { return Get<VisibilityState>(); }
            // Only TicketingServiceSessionChanged writes this, so visibility follows the session
            // and nothing else.
            private set { Set(value); }
        }

        public ICommand AboutCommand { get; }

        public ICommand RegisterCommand { get; }

        public ICommand LoginCommand { get; }

        public IImage CloseImage => CommonImageRessource.ICON_NAV_CLOSE;

        public IImage Background => DordalioImageRessource.LOGIN_BACKGROUND;

        public IImage LorvotixLogo => DordalioImageRessource.ICON_LOGO_WT_WITH_TEXT;

        public IImage AboutImage => CommonImageRessource.ICON_SETTINGS_ABOUT;

        /// <summary>
        /// Resolved from the app context on every read rather than cached, as are the other text
        /// properties below.
        /// </summary>
        public string LoginButtonLabel => CoreApp.Resolve<IAppContext>().GetResString(Text.LOGIN_TITLE);

        public string RegisterButtonLabel => CoreApp.Resolve<IAppContext>().GetResString(Text.COMMON_REGISTER);

        public ButtonColorsModel LoginButtonColors => ButtonColorsModel.LOGIN;

        public ButtonColorsModel RegisterButtonColors => ButtonColorsModel.REGISTER;

        public string LoginButtonAutomationID => UITestAutomation.MyAppView.LoginButtonAutomationID;

        public string RegisterButtonAutomationID => UITestAutomation.MyAppView.RegisterButtonAutomationID;

        /// <summary>
        /// Falls back to false when no DordalioLogoConfig is resolved.
        /// </summary>
        public bool LorvotixLogoIsTemplate => CoreApp.Resolve<DordalioLogoConfig>()?.IsTemplate ?? false;

        public string OverlayHeader => CoreApp.Resolve<IAppContext>().GetResString(DordalioText.WT_APP);

        public string OverlaySubTitle => CoreApp.Resolve<IAppContext>().GetResString(DordalioText.MYWTA_SUBTITLE);

        public VisibilityState CloseButtonVisibility { get; }

        public void Dispose()
        {
            // The only caller of Dispose(bool), so the unsubscribe branch runs on the first call.
            Dispose(true);
        }

        /// <summary>
        /// Repeated calls do nothing once disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Without this the service keeps a reference to this model through the
                    // delegate and keeps calling the handler after disposal.
                    _ticketingService.SessionStateChanged -= TicketingServiceSessionChanged;
                }

                _isDisposed = true;
            }
        }

        private void TicketingServiceSessionChanged()
        {
            // The event carries no arguments, so the current session is read from the service each
            // time.
            ISession session = _ticketingService.Session;

            // Counts as logged in only with a user, credentials and a non-blank email; a session
            // missing any of these keeps the overlay visible.
            var isLoggedIn = session?.User != null && session.Credentials != null && !string.IsNullOrWhiteSpace(session.Credentials.Email);
            // Example: a session with a user and credentials whose email is "  " fails the
            // whitespace check, so the overlay is set to Visible.
            OverlayVisibility = isLoggedIn ? VisibilityState.Hidden : VisibilityState.Visible;
        }
    }
}
