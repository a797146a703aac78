/*
 * Holds active and inactive background, border and content colours for a tab category button. It
 * does not derive from MenuItemColorsModel and has no shared default, so each button style builds
 * its own instance.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class TabCategoryButtonColorsModel
    {
        public IColor BackgroundColorActive { get; set; } = CommonColor.TabCategoryButtonBackgroundActive;
        public IColor BackgroundColorInactive { get; set; } = CommonColor.TabCategoryButtonBackgroundInactive;
        public IColor BorderColorActive { get; set; } = CommonColor.TabCategoryButtonBorderActive;
        public IColor BorderColorInactive { get; set; } = CommonColor.TabCategoryButtonBorderInactive;
        public IColor ContentColorActive { get; set; } = CommonColor.TabCategoryButtonContentActive;
        public IColor ContentColorInactive { get; set; } = CommonColor.TabCategoryButtonContentInactive;
    }
}
