/*
 * Backs an image dialog whose image and texts come from an ImageDialogViewModelConfig. It has a
 * close command, an optional button command supplied by the caller, and a switch whose state
 * starts as false. Config must be assigned before the detail properties are read, because they
 * read straight from a field that starts as null!.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class ImageDialogViewModel : ViewModel, IImageDialogViewModel
    {
        private ImageDialogViewModelConfig _config = null!;

        /// <summary>
        /// Setting the config also copies its SwitchVisibility into this view model's own property.
        /// Setting SwitchVisibility directly afterwards makes the two values differ.
        /// </summary>
        public ImageDialogViewModelConfig Config
        {
            get => _config;
            set
            {
                _config = value;
                SwitchVisibility = _config.SwitchVisibility;
            }
        }
        
        public ImageDialogViewModel(ICoreApp coreApp) : base(coreApp)
        {
            SwitchState = false;
            // Closing dismisses this instance through the presenter.
            CloseDialogCommand = new AsyncCommand(() => Presenter.DismissDialogAsync(this));
        }

        public IImage CloseImage => CommonImageRessource.ICON_NAV_CLOSE;
        
        public ICommand CloseDialogCommand { get; }
        /// <summary>
        /// Stays null unless the caller assigns it.
        /// </summary>
        public ICommand? ButtonCommand { get; set; }
        public string CloseDialogButtonTestAutomationId =>
            UITestAutomation.ImageDialogView.ImageDialogCloseButtonAutomationId;

        public string DoneButtonAutomationId 
            => UITestAutomation.ImageDialogView.ImageDialogDoneButtonAutomationId;
        public string SwitchAutomationId 
            => UITestAutomation.ImageDialogView.ImageDialogSwitchAutomationId;
        public IImage DetailImage => _config.DetailImage;

        public string DetailText => _config.DetailText;

        public string ButtonText => _config.ButtonText;
        
        public string ButtonIdentifier => _config.ButtonIdentifier;
        
        public string DoNotShowAgainText => _config.DoNotShowAgainText;
            
        public IColor DetailTextColor => CommonColor.ImageDialogDetailText;
        
        public IColor DoNotShowAgainTextColor => CommonColor.ImageDialogDoNotShowAgainText;

        public ButtonColorsModel ButtonColors => ButtonColorsModel.DEFAULT;
        
        /// <summary>
        /// Unlike the list selection and info dialogs, this dialog may be dismissed by the user.
        /// </summary>
        public override bool IsUserDismissable => true;

        public IColor BackgroundColor => CommonColor.ImageDialogBackground;
        
        public IColor BackgroundBlurredColor => CommonColor.ImageDialogBackgroundBlurred;
        
        public VisibilityState SwitchVisibility { get; set; }

        /// <summary>
        /// Stored through the base Get/Set, unlike SwitchVisibility, which is a plain
        /// auto-property.
        /// </summary>
        public bool SwitchState
        {
            get => Get<bool>();
            set => Set(value);
        }
    }
}
