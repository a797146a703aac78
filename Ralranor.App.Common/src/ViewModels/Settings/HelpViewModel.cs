/*
 * Drives the help screen: it exposes fixed text resources, footer colors and default button
 * colors, a back command that dismisses this dialog, a command that toggles an info item's
 * visibility, and an email command that runs the global support mail command. The email command
 * uses a local flag captured by its closure to stop overlapping runs, and it disables the button
 * while the mail command is awaited.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using System;
using System.Linq;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public class HelpViewModel : MenuViewModel, IHelpViewModel
    {
        public ITextResource ContactSupportLabel => Text.HELP_CONTACT;
        public ITextResource Description => Text.HELP_DESCRIPTION;
        public ITextResource FaqLabel => Text.FAQ;
        public ICommand SelectInfoItemCommand { get; }
        public VisibilityState EMailButtonVisibility
        {
            get;
            protected set;
        }
        public VisibilityState ChatButtonVisibility
        {
            get;
            protected set;
        }
        public bool IsEmailButtonEnabled
        {
            get => Get<bool>();
            set => Set(value);
        }
        public ICommand EMailCommand
        {
            get;
            protected set;
        }

        public virtual string EMailLabel => GetResString(Text.EMAIL);
        public virtual ButtonColorsModel EMailButtonColors => ButtonColorsModel.DEFAULT;
        public virtual ButtonColorsModel ChatButtonColors => ButtonColorsModel.DEFAULT;
        public IColor FooterColor => CommonColor.HelpSupportFooter;
        public IColor FooterDividerColor => CommonColor.HelpSupportFooterDivider;

        public HelpViewModel(ICoreApp coreApp) : base(coreApp)
        {
            // The EMailCommand closure captures this flag, so it lasts as long as the command and
            // is shared by every run of it.
            var isInProgress = false;

            IsEmailButtonEnabled = true;
            EMailButtonVisibility = VisibilityState.Visible;

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => 
            {
                await Presenter.DismissDialogAsync(this);
            });
            Header = GetResString(Text.HELP);
            
            // Only the first element of the parameter is used; a null or empty parameter, or one
            // whose first element is not a StyledInfoMenuItem, makes this do nothing.
            SelectInfoItemCommand = new ActionCommand((s, parameter) =>
            {
                (parameter?.FirstOrDefault() as StyledInfoMenuItem)?.SwitchInfoVisibility.Execute();
            });

            EMailCommand = new AsyncCommand(async () =>
            {
                // The flag and the enabled state are set before the await and restored after it,
                // so a second tap during the send fails this check and is ignored.
                if (!isInProgress)
                {
                    isInProgress = true;
                    IsEmailButtonEnabled = false;

                    // The service is resolved on each run rather than once at construction.
                    var commands = CoreApp.GetService<IGlobalCommands>();
                    await commands.SupportMailCommand.Execute();

                    isInProgress = false;
                    IsEmailButtonEnabled = true;
                }
            });
        }
    }
}
