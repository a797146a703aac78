/*
 * Holds the image, texts, button identifier and switch visibility that ImageDialogViewModel reads.
 * The image and string properties start as null!, so callers are expected to set each one, and
 * SwitchVisibility defaults to the enum's default value.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.ViewModels
{
    public class ImageDialogViewModelConfig
    {
        public IImage DetailImage { get; set; } = null!;

        public string DetailText { get; set; } = null!;

        public string ButtonText { get; set; } = null!;
        
        public string ButtonIdentifier { get; set; } = null!;
        
        public string DoNotShowAgainText { get; set; } = null!;
        
        public VisibilityState SwitchVisibility { get; set; }
    }
}
