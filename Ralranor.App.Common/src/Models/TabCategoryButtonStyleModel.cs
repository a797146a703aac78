/*
 * Pairs a fresh colour set with the tab category button font, which the constructor reads once
 * from the core app's IFonts service.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class TabCategoryButtonStyleModel
    {
        public TabCategoryButtonColorsModel Colors { get; set; } = new TabCategoryButtonColorsModel();
        public IFont Font { get; set; }

        public TabCategoryButtonStyleModel(ICoreApp coreApp)
        {
            Font = coreApp.GetService<IFonts>().TabCategoryButton;
        }
    }
}
