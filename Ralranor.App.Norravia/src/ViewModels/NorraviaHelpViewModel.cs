/*
 * Shows a help screen whose view binds to read-only text resources, images and UI-test ids, and to
 * three commands. Back closes this dialog. Chat opens a URL read from a text resource in an
 * external browser. Mail runs the shared support-mail command from the injected global commands.
 * All three commands are created once in the constructor and reuse the injected services for the
 * object's lifetime.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared.Norravia;
using System.Threading.Tasks;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaHelpViewModel : ViewModel, INorraviaHelpViewModel
    {
        private readonly IExternalBrowserService _browserService;
        private readonly IGlobalCommands _globalCommands;

        /// <summary>
        /// This flag stops OpenMail from running twice at once: while the support-mail command is
        /// being awaited, further mail taps return at once instead of starting a second run.
        /// </summary>
        private bool isInProgress;

        /// <summary>
        /// BackImage and BackImageHidden are settable, so the caller can change the back icon or
        /// hide it after construction.
        /// </summary>
        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public NorraviaHelpViewModel(ICoreApp coreApp, IExternalBrowserService externalBrowserService, IGlobalCommands globalCommands)
            : base(coreApp)
        {
            _browserService = externalBrowserService;
            _globalCommands = globalCommands;

            Title = GetResString(NorraviaText.MYBVG_TITLE);

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });
            ChatCommand = new AsyncCommand(OpenChat);
            MailCommand = new AsyncCommand(OpenMail);
        }

        public ButtonColorsModel ChatButtonColors => ButtonColorsModel.DEFAULT;
        public ICommand MailCommand { get; }
        public ICommand ChatCommand { get; }
        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }
        public ITextResource Header
        {
            get { return Text.HELP; }
        }
        public ITextResource DetailText
        {
            get { return Text.HELP_DESCRIPTION; }
        }
        public ITextResource ChatButtonTitle
        {
            get { return Text.CHAT; }
        }
        public ITextResource MailButtonTitle
        {
            get { return Text.SEND_EMAIL; }
        }
        public ITextResource MailDescriptionText
        {
            get { return NorraviaText.HELP_EMAIL_DESCRIPTION; }
        }
        public IImage BackgroundImage
        {
            get { return Theme.NorraviaImageRessource.ICON_HELP_BACKGROUND; }
        }
        public IImage MailArrow
        {
            get { return Theme.NorraviaImageRessource.ICON_HELP_MAIL_ARROW; }
        }
        public string ChatTestAutomationId
        {
            get { return UITestAutomationNorravia.HelpView.ChatButtonTestAutomationId; }
        }
        public string MailTestAutomationId
        {
            get { return UITestAutomationNorravia.HelpView.MailButtonTestAutomationId; }
        }

        private async Task OpenChat()
        {
            // The chat URL comes from the string resources rather than the code, so each build can
            // supply its own link.
            string url = GetResString(Module.Ticketing.Text.CHAT_URL);

            // An empty or whitespace-only value means no chat URL is set; the browser is then not
            // opened and the command finishes without doing anything.
            if (!string.IsNullOrWhiteSpace(url))
            {
                await _browserService.ShowBrowser(url);
            }
        }

        private async Task OpenMail()
        {
            // Example: two quick taps. The first tap sets the flag and awaits Execute. The second
            // tap finds the flag true and returns. Once Execute finishes, the flag is cleared, so
            // a later tap sends again.
            if (!isInProgress)
            {
                isInProgress = true;
                // ConfigureAwait(true) resumes on the captured context, so the flag is cleared on
                // the same context that set it and that the command handlers run on.
                await _globalCommands.SupportMailCommand.Execute().ConfigureAwait(true);
                isInProgress = false;
            }
        }
    }
}
