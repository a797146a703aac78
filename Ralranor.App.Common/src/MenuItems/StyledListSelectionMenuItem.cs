/*
 * Extends a list selection item with a color model and three optional images: an additional image,
 * a drop-down image and a help image. The images are kept in the item's Get/Set property store and
 * stay null until a caller sets them. The hint for the help image cannot be set; it is always the
 * same help-hint text resource.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledListSelectionMenuItem : ListSelectionMenuItem, IStyledMenuItem<ListSelectionItemColorsModel>
    {
        public ListSelectionItemColorsModel Colors { get; set; }

        public StyledListSelectionMenuItem(ListSelectionItemColorsModel colors = null)
        {
            // A null argument is replaced by the default list selection colors.
            Colors = colors ?? ListSelectionItemColorsModel.DEFAULT;
        }

        /// <summary>
        /// Gets/sets an additional image
        /// </summary>
        public IImage AdditionalImage
        {
            get
            {
                return Get<IImage>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets/sets a drop down image
        /// </summary>
        public IImage DropDownImage
        {
            get
            {
                return Get<IImage>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets/sets a help icon image
        /// </summary>
        public IImage HelpImage
        {
            get
            {
                return Get<IImage>();
            }

            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// Gets/sets the text of the tooltip to enable accessibility
        /// </summary>
        public ITextResource HelpImageHint
        {
            get
            {
                // This is a read-only property with no setter. It returns the same ticketing
                // help-hint resource whether or not a help image has been set.
                return Ralranor.App.Module.Ticketing.Text.ICON_HELP_HINT;
            }            
        }
    }
}
