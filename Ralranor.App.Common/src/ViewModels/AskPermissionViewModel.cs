/*
 * Backs a permission prompt dialog whose outcome is read from Result. Each of the three commands
 * records Close, Deny or Allow and then asks the presenter to dismiss this dialog. Result starts
 * as Close, so it reads Close until one of the other two commands runs. The image, permission type
 * and texts are plain settable properties filled in from outside.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class AskPermissionViewModel : ViewModel, IAskPermissionViewModel
    {
        public AskPermissionViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Result = PermissionDialogResult.Close;

            CloseCommand = new ActionCommand(() =>
            {
                Result = PermissionDialogResult.Close;
                Presenter.DismissDialogAsync(this);
            });

            DenyCommand = new ActionCommand(this, DenyPermission);
            AllowCommand = new ActionCommand(this, AllowPermission);
        }

        /// <summary>
        /// Reports that the user cannot dismiss this dialog directly; the commands below set Result
        /// before they dismiss it.
        /// </summary>
        public override bool IsUserDismissable => false;

        public ICommand AllowCommand { get; }

        public ICommand CloseCommand { get; }

        public ICommand DenyCommand { get; }

        public string BackButtonTestAutomationId => UITestAutomation.AskPermission.BackButton;

        public string AllowButtonTestAutomationId => UITestAutomation.AskPermission.AllowPermissionTestAutomationId;

        public string DenyButtonTestAutomationId => UITestAutomation.AskPermission.DenyPermissionTestAutomationId;

        public IImage BackImage => CommonImageRessource.ICON_NAV_BACK;

        public IImage ImageBytes { get; set; }

        public Permission PermissionType { get; set; }

        public string ButtonText { get; set; }

        public string DenyText => GetResString(Text.PERMISSION_DENY);

        public string Description { get; set; }

        public string Header { get; set; }

        public IColor DescriptionColor => CommonColor.AskPermissionDescription;

        public IColor HeaderColor => CommonColor.AskPermissionHeader;

        public virtual ButtonColorsModel AllowButtonColors => ButtonColorsModel.DEFAULT;

        public virtual ButtonColorsModel DenyButtonColors => ButtonColorsModel.SECOND_ACTION;

        /// <summary>
        /// The setter is private, so only the constructor and the three commands change this value.
        /// </summary>
        public PermissionDialogResult Result { get; private set; }

        private void AllowPermission()
        {
            Result = PermissionDialogResult.Allow;
            Presenter.DismissDialogAsync(this);
        }

        private void DenyPermission()
        {
            Result = PermissionDialogResult.Deny;
            Presenter.DismissDialogAsync(this);
        }
    }
}
