/*
 * Supplies the confirmation item shown once check-out is done. It has no constructor logic or
 * state, and each getter returns a theme image, text or color for the view to bind.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Dordalio.Theme;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    /// <summary>
    /// Confirmation item shown after check-out. All values are fixed theme resources.
    /// </summary>
    public class CiboCheckOutCompleteModel : MenuItem
    {
        public IImage CheckmarkImage => Theme.DordalioImageRessource.ICON_CIBO_CHECKMARK;
        public ITextResource CheckOutComplete => DordalioText.CIBO_CHECKOUT_COMPLETE;
        public IColor BackgroundColor => CommonColor.BackgroundDefault;
        /// <summary>
        /// The text uses an app-specific color, while the background comes from the shared common
        /// palette.
        /// </summary>
        public IColor TextColor => DordalioColor.CiboCheckOutCompleteContent;
    }
}
