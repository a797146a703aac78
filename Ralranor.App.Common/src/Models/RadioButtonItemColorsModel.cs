/*
 * Defines the colours of a radio button menu item: header, detail, frame and frame border, an
 * optional header shadow and the inherited background.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class RadioButtonItemColorsModel : MenuItemColorsModel
    {
        public static RadioButtonItemColorsModel DEFAULT = new RadioButtonItemColorsModel();

        public IColor HeaderColor { get; set; } = CommonColor.RadioButtonMenuHeader;
        public IColor DetailColor { get; set; } = CommonColor.RadioButtonMenuDetail;
        public IColor FrameColor { get; set; } = CommonColor.RadioButtonMenuFrame;
        public IColor FrameBorderColor { get; set; } = CommonColor.RadioButtonMenuFrameBorder;
        /// <summary>
        /// Has no initializer, so it stays null unless a caller sets it, unlike the other colours
        /// here.
        /// </summary>
        public IColor HeaderShadowColor { get; set; }

        public RadioButtonItemColorsModel()
        {
            BackgroundColor = CommonColor.RadioButtonMenuBackground;
        }
    }
}
