/*
 * Defines the colours of a switch item's header, detail and divider and of the switch's background
 * and two tints, in a default and an inverted set.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class SwitchColorsModel : MenuItemColorsModel
    {
        /// <summary>
        /// DEFAULT and DEFAULT_INVERTED are shared instances, so changes to their properties reach
        /// every user.
        /// </summary>
        public static SwitchColorsModel DEFAULT = new SwitchColorsModel();
        /// <summary>
        /// Replaces all six colours declared in this class with their inverted counterparts but
        /// leaves BackgroundColor at the constructor's value, so both sets share the same item
        /// background.
        /// </summary>
        public static SwitchColorsModel DEFAULT_INVERTED = new SwitchColorsModel()
        {
            HeaderTextColor = CommonColor.SwitchItemInvertedHeader,
            DetailTextColor = CommonColor.SwitchItemInvertedDetail,
            DividerColor = CommonColor.SwitchItemInvertedDivider,
            SwitchTintOnColor = CommonColor.SwitchItemInvertedSwitchTintOn,
            SwitchTintColor = CommonColor.SwitchItemInvertedSwitchTint,
            SwitchBackgroundColor = CommonColor.SwitchItemInvertedSwitchBackground
        };

        public IColor HeaderTextColor { get; set; } = CommonColor.SwitchItemHeader;
        public IColor DetailTextColor { get; set; } = CommonColor.SwitchItemDetail;
        public IColor DividerColor { get; set; } = CommonColor.SwitchItemDivider;

        public IColor SwitchBackgroundColor { get; set; } = CommonColor.SwitchItemSwitchBackground;
        public IColor SwitchTintOnColor { get; set; } = CommonColor.SwitchItemSwitchTintOn;
        public IColor SwitchTintColor { get; set; } = CommonColor.SwitchItemSwitchTint;

        public SwitchColorsModel()
        {
            BackgroundColor = CommonColor.SwitchItemBackground;
        }
    }
}
