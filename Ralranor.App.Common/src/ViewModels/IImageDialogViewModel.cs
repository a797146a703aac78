namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.Models;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Utilities;

    /// <summary>
    /// Viewmodel for image dialog.
    /// </summary>
    public interface IImageDialogViewModel : IViewModel
    {
        /// <summary>
        /// Gets or sets image dialog config for view model.
        /// </summary>
        ImageDialogViewModelConfig Config { get; set; }

        /// <summary>
        /// Gets close image to display on dialog.
        /// </summary>
        IImage CloseImage { get; }

        /// <summary>
        /// Gets the detail image to display.
        /// </summary>
        IImage DetailImage { get; }

        /// <summary>
        /// Gets the close dialog command.
        /// </summary>
        ICommand CloseDialogCommand { get; }

        /// <summary>
        /// Gets or sets the button command.
        /// </summary>
        ICommand ButtonCommand { get; set; }

        /// <summary>
        /// Gets test automation id for close dialog button.
        /// </summary>
        string CloseDialogButtonTestAutomationId { get; }

        /// <summary>
        /// Automation ids used by UI tests to find the done button and the switch.
        /// </summary>
        string DoneButtonAutomationId { get; }

        string SwitchAutomationId { get; }

        /// <summary>
        /// Gets detail text to display on dialog.
        /// </summary>
        string DetailText { get; }

        /// <summary>
        /// Gets button text to display on dialog.
        /// </summary>
        string? ButtonText { get; }

        /// <summary>
        /// Names the button the user pressed.
        /// </summary>
        string ButtonIdentifier { get; }

        /// <summary>
        /// Nullable, so the dialog may carry no "do not show again" label.
        /// </summary>
        string? DoNotShowAgainText { get; }

        /// <summary>
        /// Gets detail text color.
        /// </summary>
        IColor DetailTextColor { get; }

        IColor DoNotShowAgainTextColor { get; }

        IColor BackgroundColor { get; }

        IColor BackgroundBlurredColor { get; }

        ButtonColorsModel ButtonColors { get; }

        /// <summary>
        /// Shows or hides the "do not show again" switch.
        /// </summary>
        VisibilityState SwitchVisibility { get; set; }

        /// <summary>
        /// Holds whether the user turned the switch on.
        /// </summary>
        bool SwitchState { get; set; }
    }
}
