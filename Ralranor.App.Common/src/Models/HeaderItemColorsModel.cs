/*
 * Defines the colours of a header item: the inherited background plus header, detail, divider and
 * navigation-image colours, with a shared default set and an enquiry variant.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class HeaderItemColorsModel : MenuItemColorsModel
    {
        public static HeaderItemColorsModel DEFAULT = new HeaderItemColorsModel();
        /// <summary>
        /// The object initializer runs after the constructor, so it overrides only the background
        /// and header colours; detail and divider keep their defaults and NavImageColor stays null.
        /// </summary>
        public static HeaderItemColorsModel ENQUIRY = new HeaderItemColorsModel
        {
            BackgroundColor = CommonColor.HeaderItemEnquiryBackground,
            HeaderColor = CommonColor.HeaderItemEnquiryHeader,
        };
        
        public IColor HeaderColor { get; set; } = CommonColor.HeaderItemHeader;
        public IColor DetailColor { get; set; } = CommonColor.HeaderItemDetail;
        public IColor DividerColor { get; set; } = CommonColor.HeaderItemDivider;
        public IColor NavImageColor { get; set; }

        public HeaderItemColorsModel()
        {
            BackgroundColor = CommonColor.HeaderItemBackground;
        }
    }
}
