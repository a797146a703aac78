/*
 * Builds the About menu on top of the shared AboutViewModel: the constructor sets the title, then
 * adds an imprint entry, an accessibility statement entry and an error report entry to the
 * inherited MenuItems. Each entry gets an AsyncCommand that, on tap, resolves its target view
 * model from CoreApp and shows it through Presenter as a dialog. Which entries appear is decided
 * once, during construction. The accessibility entry depends on the system language, and the error
 * report entry depends on whether any logs exist.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.TicketingApp;
using Shared = Ralranor.App.UITest.Shared;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaAboutViewModel : AboutViewModel, INorraviaAboutViewModel
    {
        readonly ISystemInfoHelper _systemInfoHelper;

        public readonly ButtonItem ImprintButton;
        public readonly Common.MenuItems.StyledButtonMenuItem ErrorReportButton;
        public readonly ButtonItem AccessibilityStatementButton;

        public NorraviaAboutViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingService, ITimeService timeService,
            IPlatformService platformService, Core.Contracts.UserInterface.ITimeAndDatePickerService dateAndTimePicker,
            Common.Commands.ITermsHelper termsHelper, IKeyValueDatabase keyValueDatabase, IConfiguration configuration, ISystemInfoHelper systemInfoHelper)
            : base(coreApp, ticketingService, timeService, platformService, dateAndTimePicker, termsHelper, keyValueDatabase, configuration)
        {
            Title = GetResString(NorraviaText.MYBVG_TITLE);

            ///
            /// NORRAVIA system info helper;
            /// 
            _systemInfoHelper = systemInfoHelper;

            /// 
            /// Imprint button
            ///
            ImprintButton = new Common.MenuItems.StyledNavigationMenuItem() { TestAutomationId = Shared.UITestAutomation.AboutView.ImprintButton, Title = GetResString(Module.Ticketing.Text.IMPRINT),
                NavImageResource = Common.Theme.CommonImageRessource.ICON_ARROW_RIGHT, ShowDivider = true };
            // The imprint view model is resolved from CoreApp on every tap rather than once here,
            // then presented as a dialog.
            var imprintOpenCommand = new Core.Architecture.Commands.AsyncCommand(ImprintButton, async () =>
            {
                var imprintPopup = CoreApp.GetService<INorraviaImprintViewModel>();
                await Presenter.PresentDialogAsync(imprintPopup);
            });
            ImprintButton.ButtonCommand = imprintOpenCommand;
            MenuItems.Add(ImprintButton);

            AccessibilityStatementButton = new Common.MenuItems.StyledNavigationMenuItem() { TestAutomationId = Shared.UITestAutomation.AboutView.AccessibilityStatementButton, Title = GetResString(Module.Ticketing.Text.ACCESSIBILITY_STATEMENT),
                NavImageResource = Common.Theme.CommonImageRessource.ICON_ARROW_RIGHT, ShowDivider = true };

            // On each tap a web view model is resolved and set up with the localized accessibility
            // link. It is given the back icon before being presented as a dialog.
            var accesibilityStatementOpenCommand = new Core.Architecture.Commands.AsyncCommand(AccessibilityStatementButton, async () =>
            {
                var webViewTaskViewModel = CoreApp.GetService<Core.WebView.IWebViewTaskViewModel>();
                webViewTaskViewModel.Setup(GetResString(NorraviaText.ACCESSIBILITY_STATEMENT_LINK), Module.Ticketing.Text.ACCESSIBILITY_STATEMENT, new System.Collections.Generic.List<string>(), true);
                webViewTaskViewModel.BackImage = Common.Theme.CommonImageRessource.ICON_NAV_BACK;
                await Presenter.PresentDialogAsync(webViewTaskViewModel);
            });

            // The command is bound even when the button is never listed.
            AccessibilityStatementButton.ButtonCommand = accesibilityStatementOpenCommand;
            
            // Only a German system language adds the accessibility entry, placing it directly
            // after the imprint entry.
            if (_systemInfoHelper.GetLanguage() == Ralranor.Api.Core.BaseTypes.LanguageId.GERMAN)
            {
                MenuItems.Add(AccessibilityStatementButton);
            }

            /// 
            /// Error button
            ///
            ErrorReportButton = new Common.MenuItems.StyledButtonMenuItem(CoreApp) { TestAutomationId = Shared.UITestAutomation.AboutView.ErrorReportButton, Title = GetResString(Module.Ticketing.Text.SEND_ERROR_LOGS), ShowDivider = false };
            // ErrorReportButton must be assigned before this call, because AddErrorLogButton binds
            // the send command to it.
            AddErrorLogButton();
        }

        private void AddErrorLogButton()
        {
            var logService = CoreApp.GetService<ILogsService>();
            var globalCommands = CoreApp.GetService<Common.Commands.IGlobalCommands>();

            // Logs are checked only here, during construction. Logs written later do not make the
            // entry appear on this instance.
            var errorLogsResult = logService.GetLogs(LogsType.All);
            // The send command is created with the support address and the button, and is bound
            // whether or not the button ends up listed.
            var command = globalCommands.CreateErrorLogsSendCommand(GetMailAddress(), ErrorReportButton);
            ErrorReportButton.ButtonCommand = command;
            if (errorLogsResult.HasLogs)
            {
                // A placeholder item goes before the error report button. Both are added only when
                // logs exist.
                MenuItems.Add(new Common.MenuItems.StyledPlaceholderMenuItem(CoreApp));
                MenuItems.Add(ErrorReportButton);
            }
        }


        /// <summary>
        /// The error log mail is addressed to the localized help support text.
        /// </summary>
        private string GetMailAddress()
        {
            return GetResString(Module.Ticketing.Text.HELP_EMAIL_SUPPORT);
        }
    }
}
