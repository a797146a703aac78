using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// View model that displays a ticket barcode.
    /// </summary>
    public interface IBarcodeViewModel :
        IBackableViewModel
    {
        /// <summary>
        /// Barcode image as Base64.
        /// </summary>
        Base64Image BarcodeData { get; set; }

        /// <summary>
        /// Target system of the barcode.
        /// </summary>
        TargetSystem TargetSystem { get; set; }

        /// <summary>
        /// Get the initial value of the current screen brightness.
        /// </summary>
        float InitialBrightness { get; }

        /// <summary>
        /// Used to change the screen brightness; InitialBrightness holds the value to restore.
        /// </summary>
        IScreenBrightnessService BrightnessService { get; }
    }
}
