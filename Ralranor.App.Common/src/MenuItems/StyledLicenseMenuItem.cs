/*
 * Builds a license entry on top of the styled button item, adding a license text and a set of
 * color getters for background, header, detail, divider and elevation. All color getters read from
 * the button color model held in Colors.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledLicenseMenuItem : StyledSimpleButtonMenuItem
    {
        /// <summary>
        /// The base constructor already sets Colors to the default set. This constructor then
        /// replaces it with the given colors, or with the default set again when none are given.
        /// </summary>
        public StyledLicenseMenuItem(ButtonItemColorsModel colors = null) : base()
        {
            Colors = colors ?? ButtonItemColorsModel.DEFAULT;
        }

        /// <summary>
        /// The license text is kept in the item's Get/Set property store rather than in a field of
        /// this class.
        /// </summary>
        public string LicenseText
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
            }
        }

        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor HeaderTextColor
        {
            get
            {
                return Colors.HeaderTextColor;
            }
        }

        public IColor DetailTextColor
        {
            get
            {
                return Colors.DetailTextColor;
            }
        }

        public IColor DividerColor
        {
            get
            {
                return Colors.DividerColor;
            }
        }

        public IColor ElevationColor
        {
            get
            {
                return Colors.ElevationColor;
            }
        }
    }
}
