using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// View model of the permission request screen.
    /// </summary>
    public interface IAskPermissionViewModel :
       IViewModel
    {
        /// <summary>
        /// Gets or sets the permission type.
        /// </summary>
        Permission PermissionType { get; set; }

        /// <summary>
        /// Gets or sets the image bytes.
        /// </summary>
        IImage ImageBytes { get; set; }

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        string ButtonText { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        string Header { get; set; }

        /// <summary>
        /// Gets the permission dialog result.
        /// </summary>
        PermissionDialogResult Result { get; }

        /// <summary>
        /// Gets the ok button colors.
        /// </summary>
        ButtonColorsModel AllowButtonColors { get; }

        /// <summary>
        /// Gets the dismiss button colors.
        /// </summary>
        ButtonColorsModel DenyButtonColors { get; }

        /// <summary>
        /// Gets the AllowingCommand.
        /// </summary>
        ICommand AllowCommand { get; }

        /// <summary>
        /// Gets the CloseCommand.
        /// </summary>
        ICommand CloseCommand { get; }

        /// <summary>
        /// Gets the DenyCommand.
        /// </summary>
        ICommand DenyCommand { get; }

        /// <summary>
        /// Gets the close button test automation id.
        /// </summary>
        string BackButtonTestAutomationId { get; }

        /// <summary>
        /// Gets the allow button test automation id.
        /// </summary>
        string AllowButtonTestAutomationId { get; }

        /// <summary>
        /// Gets the deny button test automation id.
        /// </summary>
        string DenyButtonTestAutomationId { get; }

        /// <summary>
        /// Gets the text color of the text under the permission icon.
        /// </summary>
        IColor DescriptionColor { get; }

        /// <summary>
        /// Gets the text color of the header.
        /// </summary>
        IColor HeaderColor { get; }

        /// <summary>
        /// Gets the deny button text.
        /// </summary>
        string DenyText { get; }

        /// <summary>
        /// Gets the background of the icon button fromt the title bar.
        /// </summary>
        IImage BackImage { get; }
    }
}
