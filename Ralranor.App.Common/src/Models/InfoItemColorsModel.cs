/*
 * Defines the colours of an expandable info item, with separate title, subtitle and image colours
 * for the opened and closed states on top of the inherited background.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class InfoItemColorsModel : MenuItemColorsModel
    {
        public static InfoItemColorsModel DEFAULT = new InfoItemColorsModel();

        public IColor TitleColor { get; set; } = CommonColor.InfoItemTitle;
        public IColor SubTitleColor { get; set; } = CommonColor.InfoItemSubTitle;
        public IColor TextViewContentColor { get; set; } = CommonColor.InfoItemTextViewContent;
        public IColor DividerColor { get; set; } = CommonColor.InfoItemDivider;
        public IColor InfoImageColorOpened { get; set; } = CommonColor.InfoItemImageOpened;
        public IColor InfoImageColorClosed { get; set; } = CommonColor.InfoItemImageClosed;
        /// <summary>
        /// The opened title and subtitle start with the same colours as TitleColor and
        /// SubTitleColor, so both states look alike until a caller sets them apart; by default only
        /// the image colours differ.
        /// </summary>
        public IColor TitleColorOpened { get; set; } = CommonColor.InfoItemTitle;
        public IColor SubTitleColorOpened { get; set; } = CommonColor.InfoItemSubTitle;

        public InfoItemColorsModel()
        {
            BackgroundColor = CommonColor.InfoItemBackground;
        }
    }
}
