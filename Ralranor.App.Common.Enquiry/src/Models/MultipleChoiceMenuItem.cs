/*
 * A menu entry holding a data source of choice items, with background, text and divider colours
 * read through its colour model; a null model passed to the constructor falls back to the shared
 * default.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;    
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class MultipleChoiceMenuItem : MenuItem, IStyledMenuItem<MultipleChoiceItemColorsModel>
    {
        public MultipleChoiceItemColorsModel Colors { get; set; }

        public MultipleChoiceMenuItem(MultipleChoiceItemColorsModel colors = null)
        {
            Colors = colors ?? MultipleChoiceItemColorsModel.DEFAULT;
        }

        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor TextColor => Colors.TextColor;
        public IColor DividerColor => Colors.DividerColor;

        /// <summary>
        /// An auto-property with no change notification, so replacing it after binding is not
        /// announced by this class.
        /// </summary>
        public IDataSource MultipleChoiceItems {get; set;}
    }
}
